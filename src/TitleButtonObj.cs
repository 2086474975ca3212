/*
 * Chooses the title buttons from the save state each time the object is enabled. With no save data
 * only Start shows; otherwise Load and the move button show. The move button plays the tap sound
 * and swaps which of Start and Load is visible.
 */
using UnityEngine;

public class TitleButtonObj : MonoBehaviour {
    public GameObject m_StartButtonObj;
    public GameObject m_LoadButtonObj;
    public GameObject m_MoveButtonObj;

    void OnEnable() {
        if (ApplicationController.saveGameOn == Const.SaveGame.DATA_NASHI) {
            m_StartButtonObj.SetActive(true);
            m_LoadButtonObj.SetActive(false);
            m_MoveButtonObj.SetActive(false);
        }
        else {
            m_StartButtonObj.SetActive(false);
            m_LoadButtonObj.SetActive(true);
            m_MoveButtonObj.SetActive(true);
        }
    }

    public void OnMoveButton() {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");
        if (m_StartButtonObj.activeSelf) {
            m_StartButtonObj.SetActive(false);
            m_LoadButtonObj.SetActive(true);
        }
        else {
            m_StartButtonObj.SetActive(true);
            m_LoadButtonObj.SetActive(false);
        }
    }
}
