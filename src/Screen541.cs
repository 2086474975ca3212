using UnityEngine;

/// <summary>
/// 2F しかけ本
/// </summary>
public class Screen541 : MonoBehaviour {
    
    /// <summary>
    /// しかけ本ボタン
    /// </summary>
    public void OnBookButton()
    {
        // The repair board book is shown every time, with no event check.
        GameObject uiCont = GameObject.FindWithTag("UIController");
        uiCont.SendMessage("DispShikakeBookOfRepairBoard");
    }
}
