using UnityEngine;
using DG.Tweening;

/// <summary>
/// Asks the player to watch a video for a hint, or for the answer when m_OnAnswer is set.
/// </summary>
public class WatchAdsBoard : MonoBehaviour
{
    public GameObject m_WatchButtonObj;
    public GameObject m_CloseButtonObj;
    public bool m_OnAnswer;
    private bool m_OnButton;

    public void OnWatchButton()
    {
        // Stops repeated taps while the punch tween runs.
        if (m_OnButton) return;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");
        m_OnButton = true;

        // The video starts after the 0.2s punch; its reward opens the hint or answer board.
        m_WatchButtonObj.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f, 1, 0).OnComplete(() =>
        {
            AdController adController = GameObject.FindWithTag("AdController").GetComponent<AdController>();
            if (m_OnAnswer)
            {
                adController.ShowMovieAdsForAnswer();
            }
            else
            {
                adController.ShowMovieAds();
            }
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
