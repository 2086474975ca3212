/*
 * Shows an error board whose text comes either from the plain text objects or, for Arabic, from
 * image versions, chosen once in Awake. The close button plays a tap sound and a short punch
 * animation, then the whole board is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class ErrorMovieAdBoard : MonoBehaviour
{
    public GameObject m_CloseButtonObj;
    public GameObject m_Text1Obj;
    public GameObject m_Text2Obj;
    public GameObject m_ARTextImage1Obj;
    public GameObject m_ARTextImage2Obj;
    /// <summary>
    /// Set on the first close tap and never cleared, so any further taps are ignored until the
    /// board is destroyed.
    /// </summary>
    private bool m_OnButton;

    void Awake()
    {
        if (ApplicationController.language == Const.Language.ARABIC)
        {
            m_Text1Obj.SetActive(false);
            m_Text2Obj.SetActive(false);
            m_ARTextImage1Obj.SetActive(true);
            m_ARTextImage2Obj.SetActive(true);
        }
        else
        {
            m_Text1Obj.SetActive(true);
            m_Text2Obj.SetActive(true);
            m_ARTextImage1Obj.SetActive(false);
            m_ARTextImage2Obj.SetActive(false);
        }
    }

    public void OnCloseButton()
    {
        if (m_OnButton) return;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");
        m_OnButton = true;

        m_CloseButtonObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0).OnComplete(() => Destroy(gameObject));
    }
}
