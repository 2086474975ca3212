/*
 * Swaps an Image between locked and unlocked sprites; unlocking also plays the assigned audio
 * source, while locking stays silent.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockImageObj : MonoBehaviour
{
    public Image m_LockImage;
    public Sprite m_LockSprite;
    public Sprite m_UnLockSprite;
    public AudioSource m_AudioSource;

    private void UnlockKey()
    {
        m_LockImage.sprite = m_UnLockSprite;
        m_AudioSource.Play();
    }

    private void LockKey()
    {
        m_LockImage.sprite = m_LockSprite;
    }
}
