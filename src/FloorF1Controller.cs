/*
 * Sets up and animates one floor's scene objects from saved progress flags. Awake caches child
 * objects by hierarchy path and records the starting rotations of the lid, door and door panels.
 * SetInitRoom reads ApplicationController.eventInfo to choose which objects are shown, where lids
 * and doors sit, which pooled effects exist, and whether the crystal bobs. The remaining methods
 * each play one event: a PlayableDirector timeline whose end Update detects by polling, a DOTween
 * rotation whose OnComplete callback clears ApplicationController.onTimeLineLock and sends
 * OnScreenButton to the PanelWall-tagged object, or a coroutine. Awake must run before any other
 * method, because all of them dereference the cached objects.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
using DG.Tweening;

public class FloorF1Controller : MonoBehaviour
{
    private GameObject m_MandrakeObj;
    /// <summary>
    /// Both five-element arrays are indexed in parallel with m_EffFlowerHitPos, so slot i of each
    /// is one flower, its glass water and its hit-effect position.
    /// </summary>
    private GameObject[] m_MandrakeHanaObj = new GameObject[5];
    private GameObject[] m_MandrakeGlassWaterObj = new GameObject[5];
    private GameObject m_GetItemMandrakeObj;
    private GameObject m_AnimeKeyObj;
    private GameObject m_TakarabakoFutaObj;
    /// <summary>
    /// Rotation snapshots are taken in Awake before anything moves them, so SetInitRoom can put a
    /// part back to its scene pose when the matching event flag is OFF.
    /// </summary>
    private Quaternion m_TakarabakoFutaRotateBK;
    private GameObject m_AnimeLastKeyObj;
    private GameObject m_TobiraObj;
    private Quaternion m_TobiraRotateBK;
    private GameObject m_TobiraShikakeHirakiLObj;
    private GameObject m_TobiraShikakeHirakiRObj;
    private Quaternion m_TobiraShikakeHirakiLRotateBK;
    private Quaternion m_TobiraShikakeHirakiRRotateBK;
    private GameObject[] m_TobiraShikakeMeObj = new GameObject[5];
    private GameObject m_SetItemTanken1Obj;
    private GameObject m_SetItemTanken2Obj;
    private GameObject m_SetItemTanken3Obj;
    private GameObject m_KowaretaGaikotsuOkimonoObj;
    private GameObject m_GaikotsuOkimonoObj;
    private GameObject m_CrystalObj;
    /// <summary>
    /// While true, Update spins the crystal and moves it between m_CrystalFromPos and
    /// m_CrystalToPos. m_CrystalTimer runs from 0 to just past 1 for each leg, and m_OnCrystalUp
    /// picks the direction.
    /// </summary>
    private bool m_OnTurnCrystal;
    private float m_CrystalTimer;
    private bool m_OnCrystalUp;
    private Vector3 m_CrystalFromPos;
    private Vector3 m_CrystalToPos;
    private GameObject m_DragonSaddleObj;
    /// <summary>
    /// Effect spawn points for the five flowers. They share x and y, and z steps down by about 0.4
    /// per slot.
    /// </summary>
    private Vector3[] m_EffFlowerHitPos = new Vector3[]
    {
        new Vector3(3.9f, 1.729f, 0.801f),
        new Vector3(3.9f, 1.729f, 0.375f),
        new Vector3(3.9f, 1.729f, -0.033f),
        new Vector3(3.9f, 1.729f, -0.441f),
        new Vector3(3.9f, 1.729f, -0.856f)
    };

    /// <summary>
    /// Ensures Update handles a timeline's end only once per playback. Both timelines share this
    /// flag, and each Play method resets it to false before starting.
    /// </summary>
    private bool m_OnEnd;
    public PlayableDirector m_UnlockTakarabako;
    private bool m_OnUnlockTakarabako;
    public PlayableDirector m_UnlockTobira;
    private bool m_OnUnlockTobira;

    /// <summary>
    /// Transform.Find with a slash walks a child path. A missing child makes Find return null, and
    /// the .gameObject access then throws.
    /// </summary>
    private void Awake()
    {
        this.m_MandrakeHanaObj[0] = this.gameObject.transform.Find("F1_mandrake_hana1").gameObject;
        this.m_MandrakeHanaObj[1] = this.gameObject.transform.Find("F1_mandrake_hana2").gameObject;
        this.m_MandrakeHanaObj[2] = this.gameObject.transform.Find("F1_mandrake_hana3").gameObject;
        this.m_MandrakeHanaObj[3] = this.gameObject.transform.Find("F1_mandrake_hana4").gameObject;
        this.m_MandrakeHanaObj[4] = this.gameObject.transform.Find("F1_mandrake_hana5").gameObject;
        this.m_MandrakeGlassWaterObj[0] = this.gameObject.transform.Find("Floor1FBake/F1_mandrake_glass_water1").gameObject;
        this.m_MandrakeGlassWaterObj[1] = this.gameObject.transform.Find("Floor1FBake/F1_mandrake_glass_water2").gameObject;
        this.m_MandrakeGlassWaterObj[2] = this.gameObject.transform.Find("Floor1FBake/F1_mandrake_glass_water3").gameObject;
        this.m_MandrakeGlassWaterObj[3] = this.gameObject.transform.Find("Floor1FBake/F1_mandrake_glass_water4").gameObject;
        this.m_MandrakeGlassWaterObj[4] = this.gameObject.transform.Find("Floor1FBake/F1_mandrake_glass_water5").gameObject;
        this.m_MandrakeObj = this.gameObject.transform.Find("F1_mandrake3").gameObject;
        this.m_GetItemMandrakeObj = this.gameObject.transform.Find("get_item_mandrake").gameObject;
        this.m_AnimeKeyObj = this.gameObject.transform.Find("anime_spoon_key_no_key").gameObject;
        this.m_TakarabakoFutaObj = this.gameObject.transform.Find("F1_takarabako_futa").gameObject;
        this.m_TakarabakoFutaRotateBK = this.m_TakarabakoFutaObj.transform.localRotation;
        this.m_AnimeLastKeyObj = this.gameObject.transform.Find("anime_item_lastkey").gameObject;
        this.m_TobiraObj = this.gameObject.transform.Find("F1_tobira").gameObject;
        this.m_TobiraRotateBK = this.m_TobiraObj.transform.localRotation;
        this.m_TobiraShikakeHirakiLObj = this.gameObject.transform.Find("F1_tobira/F1_tobira_hirakiL").gameObject;
        this.m_TobiraShikakeHirakiRObj = this.gameObject.transform.Find("F1_tobira/F1_tobira_hirakiR").gameObject;
        this.m_TobiraShikakeHirakiLRotateBK = this.m_TobiraShikakeHirakiLObj.transform.localRotation;
        this.m_TobiraShikakeHirakiRRotateBK = this.m_TobiraShikakeHirakiRObj.transform.localRotation;
        this.m_TobiraShikakeMeObj[0] = this.gameObject.transform.Find("F1_tobira/F1_tobira_shikake_me1").gameObject;
        this.m_TobiraShikakeMeObj[1] = this.gameObject.transform.Find("F1_tobira/F1_tobira_shikake_me2").gameObject;
        this.m_TobiraShikakeMeObj[2] = this.gameObject.transform.Find("F1_tobira/F1_tobira_shikake_me3").gameObject;
        this.m_TobiraShikakeMeObj[3] = this.gameObject.transform.Find("F1_tobira/F1_tobira_shikake_me4").gameObject;
        this.m_TobiraShikakeMeObj[4] = this.gameObject.transform.Find("F1_tobira/F1_tobira_shikake_me5").gameObject;
        this.m_SetItemTanken1Obj = this.gameObject.transform.Find("set_item_tanken1").gameObject;
        this.m_SetItemTanken2Obj = this.gameObject.transform.Find("set_item_tanken2").gameObject;
        this.m_SetItemTanken3Obj = this.gameObject.transform.Find("set_item_tanken3").gameObject;
        this.m_KowaretaGaikotsuOkimonoObj = this.gameObject.transform.Find("F1_gaikotsu_okimono_kowareta").gameObject;
        this.m_GaikotsuOkimonoObj = this.gameObject.transform.Find("F1_gaikotsu_okimono3").gameObject;
        this.m_CrystalObj = this.gameObject.transform.Find("F1_crystal").gameObject;
        this.m_DragonSaddleObj = this.gameObject.transform.Find("get_item_dragonSaddle").gameObject;
    }

    /// <summary>
    /// The first two blocks poll each director's state instead of using a callback. They fire on
    /// the first frame after Play in which the timeline is no longer Playing, then clear their own
    /// flag so they do not fire again.
    /// </summary>
    private void Update()
    {
        if (this.m_OnUnlockTakarabako && !this.m_OnEnd && this.m_UnlockTakarabako.state != PlayState.Playing)
        {
            this.m_OnEnd = true;
            this.m_OnUnlockTakarabako = false;
            this.UnDispAnimeKey();
            // Sends screen number 668 to the PanelWall object after the key object is hidden.
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 668);
        }
        if (this.m_OnUnlockTobira && !this.m_OnEnd && this.m_UnlockTobira.state != PlayState.Playing)
        {
            this.m_OnEnd = true;
            this.m_OnUnlockTobira = false;
            this.UnDispAnimeLastKey();
            GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 613);
        }
        // The crystal turns a fixed 0.5 degrees about its local y axis each frame, and this amount
        // is not scaled by frame time.
        if (this.m_OnTurnCrystal)
        {
            this.m_CrystalObj.transform.Rotate(new Vector3(0f, 0.5f, 0f));
            // The timer grows by 0.2 per second, so each leg lasts about 5 seconds. At 60 fps that
            // is about 0.0033 per frame, or roughly 300 frames per leg.
            this.m_CrystalTimer += Time.deltaTime * 0.2f;
            if (this.m_CrystalTimer <= 1f)
            {
                if (this.m_OnCrystalUp)
                {
                    this.m_CrystalObj.transform.localPosition = Vector3.Lerp(this.m_CrystalFromPos, this.m_CrystalToPos, this.m_CrystalTimer);
                }
                else
                {
                    this.m_CrystalObj.transform.localPosition = Vector3.Lerp(this.m_CrystalToPos, this.m_CrystalFromPos, this.m_CrystalTimer);
                }
            }
            else
            {
                // On the frame the timer passes 1, no Lerp runs. The direction flips, and the
                // crystal starts back from the endpoint it just reached, so it moves smoothly
                // between local y 2 and 2.2.
                this.m_OnCrystalUp = !this.m_OnCrystalUp;
                this.m_CrystalTimer = 0f;
            }
        }
    }

    /// <summary>
    /// Clears every event flag before reading saved state, so a pending timeline end or the crystal
    /// motion from an earlier setup cannot carry over into this one.
    /// </summary>
    private void SetInitRoom()
    {
        this.m_OnUnlockTakarabako = false;
        this.m_OnUnlockTobira = false;
        this.m_OnEnd = false;
        this.m_OnTurnCrystal = false;

        if (ApplicationController.eventInfo[76] == Const.EventInfo.ON)
        {
            this.FireTaimatsu();
        }
        else
        {
            // When flag 76 is OFF, every object tagged EFFFire is returned to the Effect pool.
            // When it is ON, FireTaimatsu spawns one new fire instead.
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("EFFFire");
            for (int i = 0; i < gameObjects.Length; i++)
            {
                PoolManager.Pools["Effect"].Despawn(gameObjects[i].transform);
            }
        }

        if (ApplicationController.eventInfo[78] == Const.EventInfo.OFF)
        {
            for (int i = 0; i < this.m_MandrakeHanaObj.Length; i++)
            {
                this.m_MandrakeHanaObj[i].SetActive(false);
            }
            for (int i = 0; i < this.m_MandrakeGlassWaterObj.Length; i++)
            {
                this.m_MandrakeGlassWaterObj[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < this.m_MandrakeHanaObj.Length; i++)
            {
                this.m_MandrakeHanaObj[i].SetActive(true);
            }
            for (int i = 0; i < this.m_MandrakeGlassWaterObj.Length; i++)
            {
                this.m_MandrakeGlassWaterObj[i].SetActive(true);
            }
        }

        this.m_MandrakeObj.SetActive(ApplicationController.eventInfo[84] == Const.EventInfo.OFF);
        this.m_MandrakeHanaObj[2].SetActive(ApplicationController.eventInfo[78] == Const.EventInfo.ON && ApplicationController.eventInfo[84] == Const.EventInfo.OFF);
        // The pickup object is visible only in the window where flag 84 is ON and flag 86 is still
        // OFF.
        this.m_GetItemMandrakeObj.SetActive(ApplicationController.eventInfo[84] == Const.EventInfo.ON && ApplicationController.eventInfo[86] == Const.EventInfo.OFF);

        // The key animation objects are hidden on every setup. Nothing in this class shows them
        // again.
        this.m_AnimeKeyObj.SetActive(false);
        if (ApplicationController.eventInfo[103] == Const.EventInfo.OFF)
        {
            this.m_TakarabakoFutaObj.transform.localRotation = this.m_TakarabakoFutaRotateBK;
        }
        else
        {
            // Uses the same Euler angles that OpenTakarabako tweens to, so a revisited room shows
            // the lid in its animated end pose.
            this.m_TakarabakoFutaObj.transform.localRotation = Quaternion.Euler(new Vector3(-100f, 66.66f, 0f));
        }
        this.m_AnimeLastKeyObj.SetActive(false);
        if (ApplicationController.eventInfo[95] == Const.EventInfo.OFF)
        {
            this.m_TobiraObj.transform.localRotation = this.m_TobiraRotateBK;
        }
        else
        {
            // Uses the same angles that OpenDoor tweens to.
            this.m_TobiraObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -60f, 0f));
        }
        if (ApplicationController.eventInfo[94] == Const.EventInfo.OFF)
        {
            this.m_TobiraShikakeHirakiLObj.transform.localRotation = this.m_TobiraShikakeHirakiLRotateBK;
            this.m_TobiraShikakeHirakiRObj.transform.localRotation = this.m_TobiraShikakeHirakiRRotateBK;
        }
        else
        {
            // These are absolute local angles. OpenDoorShikakeHiraki instead adds ±150 degrees to
            // each panel's current rotation.
            this.m_TobiraShikakeHirakiLObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 150f, 0f));
            this.m_TobiraShikakeHirakiRObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -150f, 0f));
        }
        // Only x is changed. localPosition is a struct, so it is copied, edited and written back
        // to keep y and z. A value of 1 maps to 0.5739, 3 maps to 0.7139, and any other value maps
        // to the middle, 0.6439. shikakeToggle5Pass needs at least five entries.
        for (int i = 0; i < this.m_TobiraShikakeMeObj.Length; i++)
        {
            Vector3 localPos = this.m_TobiraShikakeMeObj[i].transform.localPosition;
            if (ApplicationController.shikakeToggle5Pass[i] == 1)
            {
                localPos.x = 0.5739f;
            }
            else if (ApplicationController.shikakeToggle5Pass[i] == 3)
            {
                localPos.x = 0.7139f;
            }
            else
            {
                localPos.x = 0.6439f;
            }
            this.m_TobiraShikakeMeObj[i].transform.localPosition = localPos;
        }
        this.m_SetItemTanken1Obj.SetActive(ApplicationController.eventInfo[105] == Const.EventInfo.ON);
        this.m_SetItemTanken2Obj.SetActive(ApplicationController.eventInfo[106] == Const.EventInfo.ON);
        this.m_SetItemTanken3Obj.SetActive(ApplicationController.eventInfo[108] == Const.EventInfo.ON);
        // Flag 107 switches between the broken and the intact object: OFF shows the broken one, ON
        // shows the intact one.
        this.m_KowaretaGaikotsuOkimonoObj.SetActive(ApplicationController.eventInfo[107] == Const.EventInfo.OFF);
        this.m_GaikotsuOkimonoObj.SetActive(ApplicationController.eventInfo[107] == Const.EventInfo.ON);
        // With flag 109 OFF, the crystal starts at local y 2 and rises toward 2.2, with the timer
        // reset so each setup begins at the bottom. With flag 109 ON, the crystal stays hidden and
        // still, because m_OnTurnCrystal was already cleared above.
        if (ApplicationController.eventInfo[109] == Const.EventInfo.OFF)
        {
            this.m_CrystalObj.SetActive(true);
            this.m_CrystalFromPos = new Vector3(0f, 2f, -3.9627f);
            this.m_CrystalToPos = new Vector3(0f, 2.2f, -3.9627f);
            this.m_OnCrystalUp = true;
            this.m_CrystalTimer = 0f;
            this.m_OnTurnCrystal = true;
        }
        else
        {
            this.m_CrystalObj.SetActive(false);
        }
        // The saddle is shown only after flag 109 is ON and while flag 110 is still OFF.
        this.m_DragonSaddleObj.SetActive(ApplicationController.eventInfo[109] == Const.EventInfo.ON && ApplicationController.eventInfo[110] == Const.EventInfo.OFF);

        // Each laser effect is spawned only while its item flag is ON and the crystal is still
        // present (flag 109 OFF).
        if (ApplicationController.eventInfo[105] == Const.EventInfo.ON && ApplicationController.eventInfo[109] == Const.EventInfo.OFF)
        {
            this.DispLaserYellow();
        }
        if (ApplicationController.eventInfo[106] == Const.EventInfo.ON && ApplicationController.eventInfo[109] == Const.EventInfo.OFF)
        {
            this.DispLaserRed();
        }
        if (ApplicationController.eventInfo[108] == Const.EventInfo.ON && ApplicationController.eventInfo[109] == Const.EventInfo.OFF)
        {
            this.DispLaserBlue();
        }
    }

    private void FireTaimatsu()
    {
        // Spawns one fire effect at a fixed world position from the Effect pool's registered
        // prefab.
        Transform effPrefab = PoolManager.Pools["Effect"].prefabs["EFF_Fire"];
        PoolManager.Pools["Effect"].Spawn(effPrefab, new Vector3(0f, 1.571f, 4.62f), Quaternion.identity);
    }

    private void BloomMandrake()
    {
        // Hides the move buttons before the bloom sequence starts. CoBloomMandrake shows them
        // again only after its last step.
        GameObject.FindWithTag("PanelWall").SendMessage("UnDispMoveButton");
        StartCoroutine(CoBloomMandrake());
    }

    private IEnumerator CoBloomMandrake()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayMandrakeSaitaSound");

        // Shows one flower at a time, with its water and hit effect, waiting 0.3 s after each.
        // Five steps take about 1.5 s before the buttons return.
        for (int i = 0; i < this.m_MandrakeHanaObj.Length; i++)
        {
            this.m_MandrakeHanaObj[i].SetActive(true);
            this.m_MandrakeGlassWaterObj[i].SetActive(true);
            Transform effPrefab = PoolManager.Pools["Effect"].prefabs["EFF_HitFlower"];
            PoolManager.Pools["Effect"].Spawn(effPrefab, this.m_EffFlowerHitPos[i], Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
        }

        GameObject.FindWithTag("PanelWall").SendMessage("DispMoveButton");
    }

    private void PlayAnimeUnlockTakarabako()
    {
        // Both flags must be set before Play. Otherwise Update would either ignore the timeline's
        // end or skip it because of a stale m_OnEnd.
        m_OnEnd = false;
        m_OnUnlockTakarabako = true;
        this.m_UnlockTakarabako.Play();
    }

    private void UnDispAnimeKey()
    {
        this.m_AnimeKeyObj.SetActive(false);
    }

    private void OpenTakarabako()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");

        // Turns the lid over 0.8 s. When it finishes, the menu button returns, the timeline lock
        // is released, and screen 669 is requested.
        this.m_TakarabakoFutaObj.transform.DORotate(new Vector3(-100f, 66.66f, 0f), 0.8f, RotateMode.Fast)
            .OnComplete(() =>
            {
                GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
                ApplicationController.onTimeLineLock = false;
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 669);
            });
    }

    private void PlayAnimeUnlock1FTobira()
    {
        // Same pattern as PlayAnimeUnlockTakarabako, but tracked by m_OnUnlockTobira, and on
        // completion Update requests screen 613.
        m_OnEnd = false;
        m_OnUnlockTobira = true;
        this.m_UnlockTobira.Play();
    }

    private void UnDispAnimeLastKey()
    {
        this.m_AnimeLastKeyObj.SetActive(false);
    }

    private void OpenDoor()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenTetsuDoorSound");

        // The door turns over 2.3 s, then MoveScreen waits another second. About 3.3 s pass in
        // total before screen 610 is requested.
        this.m_TobiraObj.transform.DORotate(new Vector3(0f, -60f, 0f), 2.3f, RotateMode.Fast)
            .OnComplete(() =>
            {
                StartCoroutine(MoveScreen());
            });
    }

    private IEnumerator MoveScreen()
    {
        // The one-second pause runs before the sound, the menu button, the lock release and the
        // screen change.
        yield return new WaitForSeconds(1f);
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayDragonNakigoeSound");
        GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
        ApplicationController.onTimeLineLock = false;
        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 610);
    }

    private void OpenDoorShikakeHiraki()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");

        // Append followed by Join runs both panel rotations together over 1 s. The completion
        // callback is attached to the left panel's tween only, which ends at the same moment
        // because the durations match.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(this.m_TobiraShikakeHirakiLObj.transform.DORotate(new Vector3(0f, 150f, 0f), 1f, RotateMode.LocalAxisAdd)
            .OnComplete(() =>
            {
                GameObject.FindWithTag("UIController").SendMessage("DispMenuButton");
                ApplicationController.onTimeLineLock = false;
                // Sends the screen number as the constant Const.ScreenNo.NO614 rather than a
                // literal.
                GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO614);
            }));
        sequence.Join(this.m_TobiraShikakeHirakiRObj.transform.DORotate(new Vector3(0f, -150f, 0f), 1f, RotateMode.LocalAxisAdd));
    }

    private void SetTanken1()
    {
        this.m_SetItemTanken1Obj.SetActive(true);
    }

    private void SetTanken2()
    {
        this.m_SetItemTanken2Obj.SetActive(true);
    }

    private void SetTanken3()
    {
        this.m_SetItemTanken3Obj.SetActive(true);
    }

    private void RepairGaikotsuOkimono()
    {
        this.m_KowaretaGaikotsuOkimonoObj.SetActive(false);
        this.m_GaikotsuOkimonoObj.SetActive(true);

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayRepairSound");

        Transform effPrefab = PoolManager.Pools["Effect"].prefabs["EFF_Repair"];
        // The repair effect is spawned rotated 90 degrees about x. Its scale is set on the
        // returned instance after each spawn.
        Transform t = PoolManager.Pools["Effect"].Spawn(effPrefab, new Vector3(-3.21f, 1.206f, 2.575f), Quaternion.Euler(new Vector3(90f, 0f, 0f)));
        t.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
    }

    private void UnDispCrystal()
    {
        // Clears the flag as well as hiding the crystal, so Update stops moving an inactive
        // object.
        this.m_OnTurnCrystal = false;
        this.m_CrystalObj.SetActive(false);
    }

    private void DispDragonSaddle()
    {
        // Shows the saddle, then plays its sound.
        this.m_DragonSaddleObj.SetActive(true);

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayKuraDetekuruSound");
    }

    private void DispLaserYellow()
    {
        // Each laser method spawns one pooled effect at a fixed position and tilt. SetInitRoom
        // calls them, and they do not despawn earlier copies.
        Transform effPrefab = PoolManager.Pools["Effect"].prefabs["EFF_Laser_Yellow"];
        PoolManager.Pools["Effect"].Spawn(effPrefab, new Vector3(3.568f, 1.156f, -1.967f), Quaternion.Euler(new Vector3(-14.3f, -119.9f, 0f)));
    }

    private void DispLaserRed()
    {
        Transform effPrefab = PoolManager.Pools["Effect"].prefabs["EFF_Laser_Red"];
        PoolManager.Pools["Effect"].Spawn(effPrefab, new Vector3(-3.22f, 1.145f, -2.834f), Quaternion.Euler(new Vector3(-16.1f, 109.8f, 0f)));
    }

    private void DispLaserBlue()
    {
        Transform effPrefab = PoolManager.Pools["Effect"].prefabs["EFF_Laser_Blue"];
        PoolManager.Pools["Effect"].Spawn(effPrefab, new Vector3(-3.417f, 1.167f, 2.718f), Quaternion.Euler(new Vector3(-8.48f, 152.86f, 0f)));
    }
}
