/*
 * Each time the object is enabled, shows the JPN text objects for the start and load buttons when
 * the language is Japanese, and the ENG ones for any other language.
 */
using UnityEngine;

public class TitleUIObj : MonoBehaviour {
    public GameObject m_StartButtonTextJPNObj;
    public GameObject m_StartButtonTextENGObj;
    public GameObject m_LoadButtonTextJPNObj;
    public GameObject m_LoadButtonTextENGObj;

    void OnEnable() {
        SetLocalize();
    }

    void SetLocalize() {
        m_StartButtonTextJPNObj.SetActive(ApplicationController.language == Const.Language.JAPANESE);
        m_StartButtonTextENGObj.SetActive(ApplicationController.language != Const.Language.JAPANESE);
        m_LoadButtonTextJPNObj.SetActive(ApplicationController.language == Const.Language.JAPANESE);
        m_LoadButtonTextENGObj.SetActive(ApplicationController.language != Const.Language.JAPANESE);
    }
}
