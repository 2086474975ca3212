/*
 * Drives the props of one room: it caches child objects and their starting poses once, restores
 * their open, closed, shown or hidden state from RoomController's static flags and
 * ApplicationController.eventInfo in SetInitRoom, and animates changes with DOTween. Each
 * Open/Close pair writes its RoomController flag before tweening, so a repeated call is ignored
 * and a later SetInitRoom rebuilds the same end pose. Update polls two long-running effects: the
 * end of the timeline started by PlayAnimeUnlock4FTobira, and a fade of the okimono material that
 * then starts the footprint coroutine. Other objects are reached only by tag and SendMessage, so
 * those tagged objects and receiver names must exist in the scene.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;
using DG.Tweening;
using UnityEngine.Playables;

public class FloorF4Controller : MonoBehaviour
{
    /// <summary>
    /// Each "BK" field holds the pose captured in Awake. SetInitRoom and the Close methods return
    /// objects to it when the saved flag says closed.
    /// </summary>
    private GameObject m_HondanaHirakiLObj;
    private Quaternion m_HondanaHirakiLRotateBK;
    private GameObject m_HondanaHirakiRObj;
    private Quaternion m_HondanaHirakiRRotateBK;

    private GameObject m_ErasoTansuHirakiLObj;
    private Quaternion m_ErasoTansuHirakiLRotateBK;
    private GameObject m_ErasoTansuHirakiRObj;
    private Quaternion m_ErasoTansuHirakiRRotateBK;
    private GameObject m_ErasoTansuHikidashiObj;
    private Vector3 m_ErasoTansuHikidashiPosBK;
    private GameObject m_ErasoTansuDial1Obj;
    private GameObject m_ErasoTansuDial2Obj;
    private GameObject m_ErasoTansuDial3Obj;
    /// <summary>
    /// Eight dial angles, 45 degrees apart. A dial digit from
    /// ApplicationController.shikakeDial3Pass selects one of them, so each digit must be 0 to 7.
    /// For example, digit 3 gives a 135 degree turn about x. A digit of 8 or more throws
    /// IndexOutOfRangeException in SetInitRoom.
    /// </summary>
    private readonly float[] m_ErasoTansuDialKaitenKakudo = new float[]
    {
        0f,45f,90f,135f,180f,225f,270f,315f,
    };

    private GameObject m_KumoObj;
    private Vector3 m_KumoPosBK;
    private Quaternion m_KumoRotateBK;
    private GameObject m_AnimeKey4FObj;

    private GameObject m_TobiraObj;
    private Quaternion m_TobiraRotateBK;

    private GameObject m_NekoOkimonoObj;
    private Renderer m_NekoOkimonoRenderer;
    /// <summary>
    /// Fade progress. It runs from 0 to 1 while m_OnVanishNekoOkimono is set, and the shader
    /// receives 1 minus this value.
    /// </summary>
    private float m_VanishNekoOkimonoTimer;
    private bool m_OnVanishNekoOkimono;
    private GameObject m_NekoShikakeFutaObj;
    private Vector3 m_NekoShikakeFutaPosBK;

    private GameObject m_KumonosuZangaiObj;

    public PlayableDirector m_UnlockTobira;
    /// <summary>
    /// m_OnUnlockTobira is set while the unlock timeline is running. m_OnEnd makes Update's end
    /// handling run once per playback; PlayAnimeUnlock4FTobira and SetInitRoom clear it.
    /// </summary>
    private bool m_OnUnlockTobira;
    private bool m_OnEnd;

    /// <summary>
    /// Transform.Find returns null for a missing path, so a renamed or moved child makes the
    /// .gameObject access throw here. The poses are read before anything moves, so they are the
    /// scene's authored rest poses.
    /// </summary>
    private void Awake()
    {
        m_HondanaHirakiLObj = gameObject.transform.Find("F4_hondana_hirakiL").gameObject;
        m_HondanaHirakiLRotateBK = m_HondanaHirakiLObj.transform.localRotation;
        m_HondanaHirakiRObj = gameObject.transform.Find("F4_hondana_hirakiR").gameObject;
        m_HondanaHirakiRRotateBK = m_HondanaHirakiRObj.transform.localRotation;

        m_ErasoTansuHirakiLObj = gameObject.transform.Find("F4_eraso_tansu_hirakiL").gameObject;
        m_ErasoTansuHirakiLRotateBK = m_ErasoTansuHirakiLObj.transform.localRotation;
        m_ErasoTansuHirakiRObj = gameObject.transform.Find("F4_eraso_tansu_hirakiR").gameObject;
        m_ErasoTansuHirakiRRotateBK = m_ErasoTansuHirakiRObj.transform.localRotation;
        m_ErasoTansuHikidashiObj = gameObject.transform.Find("F4_eraso_tansu_hikidashi").gameObject;
        m_ErasoTansuHikidashiPosBK = m_ErasoTansuHikidashiObj.transform.localPosition;
        // The dials are looked up under the right-hand leaf, so they are children of that leaf and
        // turn with it when it opens.
        m_ErasoTansuDial1Obj = gameObject.transform.Find("F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial1").gameObject;
        m_ErasoTansuDial2Obj = gameObject.transform.Find("F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial2").gameObject;
        m_ErasoTansuDial3Obj = gameObject.transform.Find("F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial3").gameObject;

        m_KumoObj = gameObject.transform.Find("F4_kumo").gameObject;
        m_KumoPosBK = m_KumoObj.transform.localPosition;
        m_KumoRotateBK = m_KumoObj.transform.localRotation;
        m_AnimeKey4FObj = gameObject.transform.Find("anime_key4f").gameObject;

        m_TobiraObj = gameObject.transform.Find("F4_tobira").gameObject;
        m_TobiraRotateBK = m_TobiraObj.transform.localRotation;

        m_NekoOkimonoObj = gameObject.transform.Find("F4_neko_okimono").gameObject;
        m_NekoOkimonoRenderer = m_NekoOkimonoObj.GetComponent<Renderer>();
        m_NekoShikakeFutaObj = gameObject.transform.Find("F4_neko_shikake_futa").gameObject;
        m_NekoShikakeFutaPosBK = m_NekoShikakeFutaObj.transform.localPosition;

        m_KumonosuZangaiObj = gameObject.transform.Find("F4_kumonosu_zangai").gameObject;
    }

    private void Update()
    {
        // The timeline has ended once the director is no longer Playing. The end is handled on the
        // first frame that shows this, and clearing m_OnUnlockTobira together with setting m_OnEnd
        // keeps it from repeating.
        if(m_OnUnlockTobira && !m_OnEnd && m_UnlockTobira.state != PlayState.Playing)
        {
            m_OnEnd = true;
            m_OnUnlockTobira = false;
            UnDispAnimKey();
            GameObject.FindWithTag("UIController").SendMessage("EndTimeLine");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 313);
        }

        if(m_OnVanishNekoOkimono)
        {
            // Scaling deltaTime by 0.5 makes the fade last about two seconds. For example, at 60
            // fps each frame adds about 0.0083, so about 120 frames reach 1.
            m_VanishNekoOkimonoTimer += Time.deltaTime * 0.5f;
            if(m_VanishNekoOkimonoTimer >= 1f)
            {
                // On the frame the timer reaches 1, the fade stops and the footprint sequence
                // starts. _Progress is not written on that frame.
                m_OnVanishNekoOkimono = false;
                NekoAshiato();
            }
            else
            {
                m_NekoOkimonoRenderer.material.SetFloat("_Progress", 1f - m_VanishNekoOkimonoTimer);
            }
        }
    }

    /// <summary>
    /// Rebuilds the room from saved state. Every prop is set either to its open pose or to its
    /// captured rest pose, so the result does not depend on what was shown before. Awake must
    /// already have run, because every cached reference is used here.
    /// </summary>
    private void SetInitRoom()
    {
        m_OnEnd = false;

        if (RoomController.m_OnF4OpenHondanaHiraki)
        {
            m_HondanaHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 100f, 0f));
            m_HondanaHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -100f, 0f));
        }
        else
        {
            m_HondanaHirakiLObj.transform.localRotation = m_HondanaHirakiLRotateBK;
            m_HondanaHirakiRObj.transform.localRotation = m_HondanaHirakiRRotateBK;
        }

        if (RoomController.m_OnF4OpenErasoTansuHiraki)
        {
            m_ErasoTansuHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 85f, 0f));
            m_ErasoTansuHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -85f, 0f));
        }
        else
        {
            m_ErasoTansuHirakiLObj.transform.localRotation = m_ErasoTansuHirakiLRotateBK;
            m_ErasoTansuHirakiRObj.transform.localRotation = m_ErasoTansuHirakiRRotateBK;
        }

        if (RoomController.m_OnF4OpenErasoTansuHikidashi)
        {
            // Only x is replaced, so y and z keep their captured values. -3.485 is the same x that
            // OpenErasoTansuHikidashi tweens to, so a restored open drawer matches an animated
            // one.
            var tmpPoint = m_ErasoTansuHikidashiPosBK;
            tmpPoint.x = -3.485f;
            m_ErasoTansuHikidashiObj.transform.localPosition = tmpPoint;
        }
        else
        {
            m_ErasoTansuHikidashiObj.transform.localPosition = m_ErasoTansuHikidashiPosBK;
        }

        m_ErasoTansuDial1Obj.transform.localRotation = Quaternion.Euler(m_ErasoTansuDialKaitenKakudo[ApplicationController.shikakeDial3Pass[0]], 0f, 0f);
        m_ErasoTansuDial2Obj.transform.localRotation = Quaternion.Euler(m_ErasoTansuDialKaitenKakudo[ApplicationController.shikakeDial3Pass[1]], 0f, 0f);
        m_ErasoTansuDial3Obj.transform.localRotation = Quaternion.Euler(m_ErasoTansuDialKaitenKakudo[ApplicationController.shikakeDial3Pass[2]], 0f, 0f);

        // When event 17 is ON, one fire effect is spawned from the "Effect" pool. Otherwise every
        // object tagged EFFFire is despawned back to that pool, so a re-init after the flag turns
        // off removes fires that were spawned before.
        if (ApplicationController.eventInfo[17] == Const.EventInfo.ON)
        {
            FireTaimatsu();
        }
        else
        {
            GameObject[] fires = GameObject.FindGameObjectsWithTag("EFFFire");
            for (int i = 0; i < fires.Length; i++)
            {
                PoolManager.Pools["Effect"].Despawn(fires[i].transform);
            }
        }

        if(ApplicationController.eventInfo[23] == Const.EventInfo.OFF)
        {
            // While event 23 is OFF, the object is re-enabled, put back at its captured pose, and
            // told to SetInit. SendMessage reaches only active objects, so SetActive must come
            // first.
            m_KumoObj.SetActive(true);
            m_KumoObj.transform.localPosition = m_KumoPosBK;
            m_KumoObj.transform.localRotation = m_KumoRotateBK;
            m_KumoObj.SendMessage("SetInit");
        }
        else
        {
            m_KumoObj.SetActive(false);
        }

        m_KumonosuZangaiObj.SetActive(ApplicationController.eventInfo[Const.EventInfo.SAVE_BUTSUZONKO_KUMONOSU] == Const.EventInfo.ON);

        if (ApplicationController.eventInfo[30] == Const.EventInfo.OFF)
        {
            // While event 30 is OFF, five separate instances of the same resource are created.
            // Each one receives its own index from 1 to 5 through SetInit. They are not parented
            // to this object.
            GameObject flyingKeyObj = Instantiate(Resources.Load("Original/F4_flyingKey")) as GameObject;
            flyingKeyObj.SendMessage("SetInit", 1);
            GameObject flyingKeyObj2 = Instantiate(Resources.Load("Original/F4_flyingKey")) as GameObject;
            flyingKeyObj2.SendMessage("SetInit", 2);
            GameObject flyingKeyObj3 = Instantiate(Resources.Load("Original/F4_flyingKey")) as GameObject;
            flyingKeyObj3.SendMessage("SetInit", 3);
            GameObject flyingKeyObj4 = Instantiate(Resources.Load("Original/F4_flyingKey")) as GameObject;
            flyingKeyObj4.SendMessage("SetInit", 4);
            GameObject flyingKeyObj5 = Instantiate(Resources.Load("Original/F4_flyingKey")) as GameObject;
            flyingKeyObj5.SendMessage("SetInit", 5);
        }

        // The animated key is always hidden on init. It is shown only by something outside this
        // class, and it is hidden again when the unlock timeline ends.
        UnDispAnimKey();

        if (ApplicationController.eventInfo[Const.EventInfo.TOBIRA_UNLOCK] == Const.EventInfo.OFF)
        {
            m_TobiraObj.transform.localRotation = m_TobiraRotateBK;
        }
        else
        {
            // -70 degrees about y matches the end rotation of OpenDoor, so an unlocked door is
            // restored already open.
            m_TobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -70f, 0f));
        }

        m_NekoOkimonoObj.SetActive(ApplicationController.eventInfo[36] == Const.EventInfo.OFF);
        // _Progress is reset to 1, the value the fade starts from, so a half-finished fade is not
        // carried into a restored room.
        m_NekoOkimonoRenderer.material.SetFloat("_Progress", 1f);
        if (ApplicationController.eventInfo[36] == Const.EventInfo.OFF)
        {
            m_NekoShikakeFutaObj.transform.localPosition = m_NekoShikakeFutaPosBK;
        }
        else
        {
            // This hard-coded position is the target of OpenNekoShikakeFuta, so a lid that has
            // already been opened is restored open.
            m_NekoShikakeFutaObj.transform.localPosition = new Vector3(-3.398f, 1.2387f, -3.396f);
        }
    }

    private void FireTaimatsu()
    {
        // The prefab is looked up by name in the "Effect" pool and spawned at a fixed world
        // position with no rotation.
        Transform effFirePoolObj = PoolManager.Pools["Effect"].prefabs["EFF_Fire"];
        PoolManager.Pools["Effect"].Spawn(effFirePoolObj, new Vector3(0f, 16.571f, 4.62f), Quaternion.identity);
    }

    private void OpenHondanaHiraki()
    {
        // The flag is checked and set before the tween starts, so a second call while the leaves
        // are still moving does nothing and plays no sound.
        if(RoomController.m_OnF4OpenHondanaHiraki)
        {
            return;
        }

        RoomController.m_OnF4OpenHondanaHiraki = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");
        // Append followed by Join starts both leaves together, each turning for 1.2 seconds in
        // opposite directions.
        var seq = DOTween.Sequence();
        seq.Append(m_HondanaHirakiLObj.transform.DORotate(
            new Vector3(0f, 100f, 0f), 1.2f, RotateMode.Fast));
        seq.Join(m_HondanaHirakiRObj.transform.DORotate(
            new Vector3(0f, -100f, 0f), 1.2f, RotateMode.Fast));
    }

    private void CloseHondanaHiraki()
    {
        if(!RoomController.m_OnF4OpenHondanaHiraki)
        {
            return;
        }

        RoomController.m_OnF4OpenHondanaHiraki = false;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");
        var seq = DOTween.Sequence();
        // Closing turns both leaves to zero Euler angles.
        seq.Append(m_HondanaHirakiLObj.transform.DORotate(
            new Vector3(0f, 0f, 0f), 1.2f, RotateMode.Fast));
        seq.Join(m_HondanaHirakiRObj.transform.DORotate(
            new Vector3(0f, 0f, 0f), 1.2f, RotateMode.Fast));
    }

    private void OpenErasoTansuHiraki()
    {
        if(RoomController.m_OnF4OpenErasoTansuHiraki)
        {
            return;
        }

        RoomController.m_OnF4OpenErasoTansuHiraki = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");
        var seq = DOTween.Sequence();
        seq.Append(m_ErasoTansuHirakiLObj.transform.DORotate(
            new Vector3(0f, 85f, 0f), 1.2f, RotateMode.Fast));
        seq.Join(m_ErasoTansuHirakiRObj.transform.DORotate(
            new Vector3(0f, -85f, 0f), 1.2f, RotateMode.Fast));
    }

    private void CloseErasoTansuHiraki()
    {
        if(!RoomController.m_OnF4OpenErasoTansuHiraki)
        {
            return;
        }

        RoomController.m_OnF4OpenErasoTansuHiraki = false;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");
        var seq = DOTween.Sequence();
        seq.Append(m_ErasoTansuHirakiLObj.transform.DORotate(
            new Vector3(0f, 0f, 0f), 1.2f, RotateMode.Fast));
        seq.Join(m_ErasoTansuHirakiRObj.transform.DORotate(
            new Vector3(0f, 0f, 0f), 1.2f, RotateMode.Fast));
    }

    private void OpenErasoTansuHikidashi()
    {
        if(RoomController.m_OnF4OpenErasoTansuHikidashi)
        {
            return;
        }

        RoomController.m_OnF4OpenErasoTansuHikidashi = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        // Only local x is tweened, over 1.2 seconds. y and z stay where they are.
        m_ErasoTansuHikidashiObj.transform.DOLocalMoveX(-3.485f, 1.2f);
    }

    private void CloseErasoTansuHikidashi()
    {
        if(!RoomController.m_OnF4OpenErasoTansuHikidashi)
        {
            return;
        }

        RoomController.m_OnF4OpenErasoTansuHikidashi = false;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        // Closing returns to the x captured in Awake, which undoes the open move.
        m_ErasoTansuHikidashiObj.transform.DOLocalMoveX(m_ErasoTansuHikidashiPosBK.x, 1.2f);
    }

    /// <summary>
    /// The order matters. The UI is told the timeline is starting, the end flags are reset, and
    /// only then does playback begin, so Update can see Playing and later detect that it has
    /// stopped.
    /// </summary>
    private void PlayAnimeUnlock4FTobira()
    {
        GameObject.FindWithTag("UIController").SendMessage("StartTimeLine");
        m_OnEnd = false;
        m_OnUnlockTobira = true;
        m_UnlockTobira.Play();
    }

    private void UnDispAnimKey()
    {
        m_AnimeKey4FObj.SetActive(false);
    }

    private void OpenDoor()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenTetsuDoorSound");
        // No RoomController or eventInfo flag is written here. The open pose that SetInitRoom
        // restores depends on the TOBIRA_UNLOCK event being set elsewhere.
        m_TobiraObj.transform.DORotate(new Vector3(0f, -70f, 0f), 2f).OnComplete(() =>
        {
            // The menu button and the PanelWall notification are sent only after the 2-second
            // rotation completes, not when it starts.
            GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 310);
        });
    }

    private void VanishNekoOkimono()
    {
        // This only arms the fade. Update advances it and calls NekoAshiato when it finishes.
        m_VanishNekoOkimonoTimer = 0f;
        m_OnVanishNekoOkimono = true;
    }

    private void NekoAshiato()
    {
        StartCoroutine(DispNekoAshiato());
    }

    /// <summary>
    /// Spawns five footprints 0.5 s apart after a 1.5 s pause, alternating the Migi and Hidari
    /// sounds. It then removes them oldest first, 0.5 s apart. The whole run takes 1.5 + 2 + 2 =
    /// 5.5 s before PanelWall is notified.
    /// </summary>
    private IEnumerator DispNekoAshiato()
    {
        yield return new WaitForSeconds(1.5f);

        GameObject ashiatoObj1 = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        // The instance has no parent, so setting localPosition here places it directly in world
        // space.
        ashiatoObj1.transform.localPosition = new Vector3(-3.379f, 16.575f, -3.553f);
        ashiatoObj1.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, 0f));
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoMigiSound");
        yield return new WaitForSeconds(0.5f);

        GameObject ashiatoObj2 = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        ashiatoObj2.transform.localPosition = new Vector3(-3.594f, 16.856f, -3.338f);
        ashiatoObj2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, 8.9f));
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoHidariSound");
        yield return new WaitForSeconds(0.5f);

        GameObject ashiatoObj3 = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        ashiatoObj3.transform.localPosition = new Vector3(-3.334f, 17.141f, -3.598f);
        ashiatoObj3.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, -4.35f));
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoMigiSound");
        yield return new WaitForSeconds(0.5f);

        GameObject ashiatoObj4 = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        ashiatoObj4.transform.localPosition = new Vector3(-3.549f, 17.52f, -3.383f);
        ashiatoObj4.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, -10.97f));
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoHidariSound");
        yield return new WaitForSeconds(0.5f);

        GameObject ashiatoObj5 = Instantiate(Resources.Load("Original/F4_neko_ashiato")) as GameObject;
        ashiatoObj5.transform.localPosition = new Vector3(-3.217f, 17.728f, -3.715f);
        ashiatoObj5.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, 8.46f));
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayNekoMigiSound");
        // The first print is removed in the same step the fifth appears, so at most five prints
        // are alive at once.
        Destroy(ashiatoObj1);
        yield return new WaitForSeconds(0.5f);
        Destroy(ashiatoObj2);
        yield return new WaitForSeconds(0.5f);
        Destroy(ashiatoObj3);
        yield return new WaitForSeconds(0.5f);
        Destroy(ashiatoObj4);
        yield return new WaitForSeconds(0.5f);
        Destroy(ashiatoObj5);

        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 343);
    }

    private void OpenNekoShikakeFuta()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
        // The lid is moved over 1 second to the same position that SetInitRoom uses for its opened
        // state. This method has no guard, so a repeated call replays the sound and tween.
        m_NekoShikakeFutaObj.transform.DOLocalMove(new Vector3(-3.398f, 1.2387f, -3.396f), 1f).OnComplete(() =>
        {
            GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
            // The timeline lock is released only in the completion callback, after the menu button
            // is shown. Input therefore stays locked while the lid is moving.
            ApplicationController.onTimeLineLock = false;
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 344);
        });
    }
}
