/*
 * Sets this object's Image tint once in Awake: half see-through white when
 * ApplicationController.m_OnDispButtonArea is true, fully transparent otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugColorForButton : MonoBehaviour
{

    void Awake()
    {

        if(ApplicationController.m_OnDispButtonArea == true)
        {
            gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 150);
        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
        }
    }
}
