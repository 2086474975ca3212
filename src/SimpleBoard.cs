using UnityEngine;
using DG.Tweening;

/// <summary>
/// The menu, sound, language and new-game confirm boards in their plainest form: a close button,
/// and on the confirm a yes button that starts a new game, as the title's Start does.
/// </summary>
public class SimpleBoard : MonoBehaviour
{
    public GameObject m_CloseButtonObj;
    public GameObject m_YesButtonObj;
    private bool m_OnButton;

    public void OnYesButton()
    {
        // Stops repeated taps while the punch tween runs.
        if (m_OnButton) return;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");
        m_OnButton = true;

        m_YesButtonObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0).OnComplete(() =>
        {
            GameObject.FindWithTag("UIController").SendMessage("StartNewGame");
            Destroy(gameObject);
        });
    }

    public void OnCloseButton()
    {
        if (m_OnButton) return;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");
        m_OnButton = true;

        m_CloseButtonObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0).OnComplete(() => Destroy(gameObject));
    }
}
