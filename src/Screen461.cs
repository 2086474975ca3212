/*
 * Runs a two-dial wall puzzle on the 3F floor. Each dial stays locked until a TSUKI_PARTS item is
 * placed on it; after that, its button turns the dial one eighth of a turn, animated in Update.
 * Dial positions are kept in ApplicationController.shikake43Pass and saved after every step, so
 * they survive leaving the screen. Once both parts are set, the lock image and OK button appear.
 * OK compares the positions with 4 and 2, and on a match saves F3_WALL_SLIDE and moves to screen
 * 462 one second later. ApplicationController.onMoveLock is set while a dial turns and cleared
 * when the turn ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 3F しかけ
/// </summary>
public class Screen461 : ScreenController
{
    /// <summary>
    /// Index 0 is the left dial, driven by OnButtonL; index 1 is the right dial, driven by
    /// OnButtonR.
    /// </summary>
    private GameObject[] m_DialObj = new GameObject[2];
    private GameObject m_GrpButtonObj;
    private GameObject m_OKButtonObj;
    /// <summary>
    /// Start and end angles of the current turn, both read from m_KaitenKakudo.
    /// </summary>
    private float m_StartKakudo;
    private float m_EndKakudo;
    /// <summary>
    /// True while a turn is animating; ButtonProc ignores presses while it is set.
    /// </summary>
    private bool m_OnKaiten;
    /// <summary>
    /// Interpolation progress, which grows by 8 per second, so one turn lasts about 0.125 seconds.
    /// </summary>
    private float m_Timer;
    private int m_KaitenIdx;
    /// <summary>
    /// Eight stops 45 degrees apart, so stored position p gives angle 45 times p.
    /// </summary>
    private readonly float[] m_KaitenKakudo = { 0, 45, 90, 135, 180, 225, 270, 315 };
    
    protected override void Start()
    {
        // The buttons start hidden and are shown by MoveEndProc, so they cannot be pressed until
        // the screen has finished moving in.
        m_GrpButtonObj = transform.Find("ShikakeObj/GrpButtonObj").gameObject;
        m_OKButtonObj = transform.Find("ShikakeObj/OKButton").gameObject;
        m_GrpButtonObj.SetActive(false);
        m_OKButtonObj.SetActive(false);
        
        // The dials belong to the shared room under RoomController, not to this screen's
        // hierarchy.
        GameObject roomControllerObj = GameObject.FindWithTag("RoomController");
        m_DialObj[0] = roomControllerObj.transform.Find("Floor3F/F3_kabe_shikake_dialL").gameObject;
        m_DialObj[1] = roomControllerObj.transform.Find("Floor3F/F3_kabe_shikake_dialR").gameObject;
        
        base.Start ();
    }

    protected override void MoveEndProc()
    {
        base.MoveEndProc ();
        
        // パーツ同時セットチェック
        if (ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_L] == Const.EventInfo.ON
            && ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_R] == Const.EventInfo.ON)
        {
            // If both parts are already set, the lock and OK button are shown immediately.
            GameObject.FindWithTag("UIController").SendMessage("DispLockImage", true);
            m_OKButtonObj.SetActive(true);
        }
        
        m_GrpButtonObj.SetActive(true);
    }
    
    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (m_OnKaiten) {
            
            // At 60 fps, deltaTime is about 0.0167, so each frame adds about 0.133 and the timer
            // passes 1 after 8 frames.
            m_Timer += Time.deltaTime * 8;
            
            // LerpAngle clamps its input to 1 and takes the short way round, so going from 315 to
            // 0 turns forward 45 degrees.
            float ang = Mathf.LerpAngle(m_StartKakudo, m_EndKakudo, m_Timer);
            // Only the X angle changes; Y stays at the dials' fixed -22.417 pose.
            m_DialObj[m_KaitenIdx].transform.localEulerAngles = new Vector3(ang, -22.417f, 0);
            
            // The frame that passes 1 has already drawn the clamped end angle, so the dial stops
            // exactly on its target.
            if (m_Timer > 1)
            {
                m_OnKaiten = false;
                // Releases the lock taken in StartKaitenProc.
                ApplicationController.onMoveLock = false;
            }
        }
    }
    
    //--------------------------------------------------------
    //ボタン
    //--------------------------------------------------------
    
    /// <summary>
    /// OKボタン
    /// </summary>
    public void OnOKButton()
    {
        // While flag 42 is off, OK only plays the locked sound, even if the dials are correct.
        if (ApplicationController.eventInfo [42] == Const.EventInfo.OFF) {
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayLockKeySound");
            return;
        }
            
        // 回転のパスワードチェック
        if (ApplicationController.shikake43Pass[0] == 4
            && ApplicationController.shikake43Pass[1] == 2)
        {
            GameObject.FindWithTag("UIController").SendMessage("UnlockLockImage");
            
            // The controls are hidden before the one-second wait, so the dials cannot be turned
            // again during it.
            m_GrpButtonObj.SetActive(false);
            m_OKButtonObj.SetActive(false);
            ApplicationController.SaveEventInfoProc((int)Const.EventInfoKind.F3_WALL_SLIDE);
            
            GameObject.FindWithTag("PanelWall").SendMessage("UnDispMoveButton");
            
            //次の画面の開く時間
            StartCoroutine(MoveScreen());
        }
        else
        {
            GameObject.FindWithTag("AudioMixerController").SendMessage("PlayLockKeySound");
        }
    }
    
    private IEnumerator MoveScreen() {
        
        // One-second pause before screen 462 opens.
        yield return new WaitForSeconds(1f);

        GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", Const.ScreenNo.NO462);
    }
    
    /// <summary>
    /// 左回転ボタン
    /// </summary>
    public void OnButtonL()
    {
        // With the TSUKI_PARTS item selected, the first press places it on the left dial; once the
        // part is set, presses turn the dial instead.
        if (ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_L] == Const.EventInfo.OFF) {
            if (ApplicationController.itemInfo[Const.Item.TSUKI_PARTS_STATUS] == Const.ItemInfo.SELECT_ITEM)
            {
                ApplicationController.SaveEventInfoProc((int)Const.EventInfoKind.PARTS_L);
                
                // The item is consumed and its model is shown inside the dial.
                GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.TSUKI_PARTS_STATUS);
                
                GameObject roomControllerObj = GameObject.FindWithTag("RoomController");
                roomControllerObj.transform.Find("Floor3F/F3_kabe_shikake_dialL/set_item_tsuki_partsL").gameObject.SetActive(true);
                
                GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySetTsukiPartsSound");
                
                // The OK button appears only when this placement completes the pair.
                DispLockMarkAndOKButton();
            }
        }
        else
        {
            ButtonProc(0);
        }
    }
    
    /// <summary>
    /// Dips the lock mark and OK button.
    /// </summary>
    private void DispLockMarkAndOKButton()
    {
        if (ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_L] == Const.EventInfo.ON
            && ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_R] == Const.EventInfo.ON)
        {
            GameObject.FindWithTag("UIController").SendMessage("DispLockImage", true);
            m_OKButtonObj.SetActive(true);
        }
    }
    
    private void ButtonProc(int _buttonNo)
    {
        
        // A dial turns only when both parts are set, so pressing one dial while the other is still
        // empty does nothing.
        if (ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_L] == Const.EventInfo.OFF
            || ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_R] == Const.EventInfo.OFF) {
            return;
        }
        
        // 回転中は無効
        if (m_OnKaiten) {
            return;
        }
        
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayButtonTapSound");
        
        // The start angle is read before the increment and the end angle after it.
        m_StartKakudo = m_KaitenKakudo[ApplicationController.shikake43Pass[_buttonNo]];
        
        ApplicationController.shikake43Pass[_buttonNo]++;
        
        // Wraps past the last stop: stored 7 gives a start of 315, then 8 becomes 0, so the end is
        // 0.
        if (ApplicationController.shikake43Pass[_buttonNo] > m_KaitenKakudo.Length - 1) {
            ApplicationController.shikake43Pass[_buttonNo] = 0;
        }
        // The new position is saved before the animation runs, so leaving mid-turn keeps it.
        ApplicationController.SaveShikakeProc();
        
        m_EndKakudo = m_KaitenKakudo[ApplicationController.shikake43Pass[_buttonNo]];
        
        StartKaitenProc(_buttonNo);
    }
    
    private void StartKaitenProc(int _buttonNo)
    {
        ApplicationController.onMoveLock = true;
        
        m_KaitenIdx = _buttonNo;
        // Resetting the timer makes Update begin from the start angle.
        m_Timer = 0f;
        m_OnKaiten = true;
    }
    
    /// <summary>
    /// 右回転ボタン
    /// </summary>
    public void OnButtonR()
    {
        // Mirrors OnButtonL for the right dial, which is index 1.
        if (ApplicationController.eventInfo [(int)Const.EventInfoKind.PARTS_R] == Const.EventInfo.OFF) {
            if (ApplicationController.itemInfo[Const.Item.TSUKI_PARTS_STATUS] == Const.ItemInfo.SELECT_ITEM)
            {
                ApplicationController.SaveEventInfoProc((int)Const.EventInfoKind.PARTS_R);
                
                GameObject.FindWithTag("ItemController").SendMessage("DeleteItem", Const.Item.TSUKI_PARTS_STATUS);
                
                GameObject roomControllerObj = GameObject.FindWithTag("RoomController");
                roomControllerObj.transform.Find("Floor3F/F3_kabe_shikake_dialR/set_item_tsuki_partsR").gameObject.SetActive(true);
                
                GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySetTsukiPartsSound");
                
                DispLockMarkAndOKButton();
            }
        }
        else
        {
            ButtonProc(1);
        }
    }
}
