/*
 * Keeps one AudioClip field per sound and a single AudioSource, and turns each named message into
 * a PlaySound call with that sound's clip. Because there is only one source, sounds never overlap:
 * a new one cuts off the one still playing. Each play method is private and takes no argument, so
 * SendMessage reaches it only by its exact name. A renamed method therefore breaks its senders,
 * and no compiler check catches that.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects. Every message is sent by name to the object tagged
/// AudioMixerController, and each one plays its own clip. Persists across scene loads.
/// </summary>
public class AudioMixerController : MonoBehaviour
{
    /// <summary>
    /// The one source every sound shares. It must be assigned before the first message arrives, or
    /// PlaySound fails.
    /// </summary>
    public AudioSource m_AudioSource;

    /// <summary>
    /// The setup code gives clips to the public AudioClip fields it finds by reflection. A new
    /// sound therefore needs a public field here and a matching play method.
    /// </summary>
    public AudioClip m_BookTurnPageClip;
    public AudioClip m_BurnClip;
    public AudioClip m_ButtonTapClip;
    public AudioClip m_CloseNezumiDoorClip;
    public AudioClip m_DetekuruLastKeyClip;
    public AudioClip m_DragonNakigoeClip;
    public AudioClip m_DropItemKamaClip;
    public AudioClip m_FireMagicClip;
    public AudioClip m_GaikotsuLaserClip;
    public AudioClip m_HashigoOriruClip;
    public AudioClip m_HoukiHakuClip;
    public AudioClip m_KaidanOriruClip;
    public AudioClip m_KeyTsukamaetaClip;
    public AudioClip m_KnockDoorClip;
    public AudioClip m_KowareruTaruClip;
    public AudioClip m_KuraDetekuruClip;
    public AudioClip m_LockKeyClip;
    public AudioClip m_MagicOboetaClip;
    public AudioClip m_MandrakeSaitaClip;
    public AudioClip m_MizuKumuClip;
    public AudioClip m_NekoHidariClip;
    public AudioClip m_NekoMigiClip;
    public AudioClip m_OpenDoorClip;
    public AudioClip m_OpenHikidashiClip;
    public AudioClip m_OpenHirakidoClip;
    public AudioClip m_OpenMemoClip;
    public AudioClip m_OpenPixieDoorClip;
    public AudioClip m_OpenShojiClip;
    public AudioClip m_OpenTetsuDoorClip;
    public AudioClip m_PutMedamaPartsClip;
    public AudioClip m_RepairClip;
    public AudioClip m_SetHagurumaClip;
    public AudioClip m_SetTsukiPartsClip;
    public AudioClip m_SystemButtonTapClip;
    public AudioClip m_TeleportFloorClip;
    public AudioClip m_TokeiHonHagurumaClip;
    public AudioClip m_UnlockKeyClip;

    private void Awake()
    {
        // Without this, loading the game scene would destroy the object, and messages sent to it
        // afterwards would find no receiver.
        DontDestroyOnLoad(gameObject);
    }

    private void PlaySound(AudioClip _clip)
    {
        // Calling Play on a source that is already playing restarts it with the new clip, which is
        // why only the latest sound is heard.
        m_AudioSource.clip = _clip;
        m_AudioSource.Play();
    }

    private void PlayBookTurnPageSound()
    {
        PlaySound(m_BookTurnPageClip);
    }

    private void PlayBurnSound()
    {
        PlaySound(m_BurnClip);
    }

    /// <summary>
    /// Uses its own clip, separate from the one PlaySystemButtonTapSound plays.
    /// </summary>
    private void PlayButtonTapSound()
    {
        PlaySound(m_ButtonTapClip);
    }

    private void PlayCloseNezumiDoorSound()
    {
        PlaySound(m_CloseNezumiDoorClip);
    }

    private void PlayDetekuruLastKeySound()
    {
        PlaySound(m_DetekuruLastKeyClip);
    }

    private void PlayDragonNakigoeSound()
    {
        PlaySound(m_DragonNakigoeClip);
    }

    private void PlayDropItemKamaSound()
    {
        PlaySound(m_DropItemKamaClip);
    }

    private void PlayFireMagicSound()
    {
        PlaySound(m_FireMagicClip);
    }

    private void PlayGaikotsuLaserSound()
    {
        PlaySound(m_GaikotsuLaserClip);
    }

    private void PlayHashigoOriruSound()
    {
        PlaySound(m_HashigoOriruClip);
    }

    private void PlayHoukiHakuSound()
    {
        PlaySound(m_HoukiHakuClip);
    }

    private void PlayKaidanOriruSound()
    {
        PlaySound(m_KaidanOriruClip);
    }

    private void PlayKeyTsukamaetaSound()
    {
        PlaySound(m_KeyTsukamaetaClip);
    }

    private void PlayKnockDoorSound()
    {
        PlaySound(m_KnockDoorClip);
    }

    private void PlayKowareruTaruSound()
    {
        PlaySound(m_KowareruTaruClip);
    }

    private void PlayKuraDetekuruSound()
    {
        PlaySound(m_KuraDetekuruClip);
    }

    private void PlayLockKeySound()
    {
        PlaySound(m_LockKeyClip);
    }

    private void PlayMagicOboetaSound()
    {
        PlaySound(m_MagicOboetaClip);
    }

    private void PlayMandrakeSaitaSound()
    {
        PlaySound(m_MandrakeSaitaClip);
    }

    private void PlayMizuKumuSound()
    {
        PlaySound(m_MizuKumuClip);
    }

    private void PlayNekoHidariSound()
    {
        PlaySound(m_NekoHidariClip);
    }

    private void PlayNekoMigiSound()
    {
        PlaySound(m_NekoMigiClip);
    }

    private void PlayOpenDoorSound()
    {
        PlaySound(m_OpenDoorClip);
    }

    private void PlayOpenHikidashiSound()
    {
        PlaySound(m_OpenHikidashiClip);
    }

    private void PlayOpenHirakidoSound()
    {
        PlaySound(m_OpenHirakidoClip);
    }

    private void PlayOpenMemoSound()
    {
        PlaySound(m_OpenMemoClip);
    }

    private void PlayOpenPixieDoorSound()
    {
        PlaySound(m_OpenPixieDoorClip);
    }

    private void PlayOpenShojiSound()
    {
        PlaySound(m_OpenShojiClip);
    }

    private void PlayOpenTetsuDoorSound()
    {
        PlaySound(m_OpenTetsuDoorClip);
    }

    private void PlayPutMedamaPartsSound()
    {
        PlaySound(m_PutMedamaPartsClip);
    }

    private void PlayRepairSound()
    {
        PlaySound(m_RepairClip);
    }

    private void PlaySetHagurumaSound()
    {
        PlaySound(m_SetHagurumaClip);
    }

    private void PlaySetTsukiPartsSound()
    {
        PlaySound(m_SetTsukiPartsClip);
    }

    /// <summary>
    /// Uses its own clip, separate from the one PlayButtonTapSound plays.
    /// </summary>
    private void PlaySystemButtonTapSound()
    {
        PlaySound(m_SystemButtonTapClip);
    }

    private void PlayTeleportFloorSound()
    {
        PlaySound(m_TeleportFloorClip);
    }

    private void PlayTokeiHonHagurumaSound()
    {
        PlaySound(m_TokeiHonHagurumaClip);
    }

    /// <summary>
    /// The counterpart of PlayLockKeySound; each plays a different clip.
    /// </summary>
    private void PlayUnlockKeySound()
    {
        PlaySound(m_UnlockKeyClip);
    }
}
