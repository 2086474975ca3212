/*
 * Base behaviour for a screen. On Start it sets the three shared dark overlays from event flags,
 * hides the move buttons, saves an optional event and passes the left, right and back targets to
 * the PanelWall. It then brings the main camera to the settings looked up for the current screen
 * number. The camera tweens there with movement locked, or snaps there when moving is off or the
 * previous screen is in the ignore list. MoveStartProc runs before the event save and MoveEndProc
 * after arrival; subclasses override both hooks.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class ScreenController : MonoBehaviour {
    public float m_MoveCameraTime = 0.8f;

    public int m_LeftScreenNo;
    public int m_RightScreenNo;
    public int m_BackScreenNo;

    public bool m_OnSaveEvent;
    public int m_SaveEventNo;

    /// <summary>
    /// These back settings are only packed into MoveButtonInfo for the PanelWall; this class never
    /// reads them itself.
    /// </summary>
    public bool m_OnBeforeBack;
    public bool m_OnEventBack;
    public int m_EventNo;
    public int m_EventBackScreenNo;

    public bool m_OnMoveCamera;
    public int[] m_IgnoreMoveCameraScreen;

    private Sequence m_MySequence;
    /// <summary>
    /// True only while the camera sequence is running, so OnDestroy kills the sequence only then.
    /// </summary>
    private bool m_OnMove;

    /// <summary>
    /// Each dark overlay has an enable flag and an event number, and it is shown only when enabled
    /// and that event is still off.
    /// </summary>
    private GameObject m_DarkImageObj;
    public bool m_OnUseDarkImage;
    public int m_DarkImageEventNo;

    private GameObject m_DarkSpotImageObj;
    public bool m_OnUseDarkSpotImage;
    public int m_DarkSpotImageEventNo;

    private GameObject m_DarkSpotImage2Obj;
    public bool m_OnUseDarkSpotImage2;
    public int m_DarkSpotImage2EventNo;

    /// <summary>
    /// The overlays live under the ItemController, so every screen finds and toggles the same three
    /// objects.
    /// </summary>
    void Awake() {
        m_DarkImageObj = GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkImage").gameObject;
        m_DarkSpotImageObj = GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage").gameObject;
        m_DarkSpotImage2Obj = GameObject.FindWithTag("ItemController").transform.Find("ItemBGCanvas/DarkSpotImage2").gameObject;
    }

    protected virtual void Start() {
        // Each overlay is switched off first, so one left on by the previous screen stays hidden
        // unless this screen turns it back on.
        m_DarkImageObj.SetActive(false);
        if (m_OnUseDarkImage) {
            if (ApplicationController.eventInfo[m_DarkImageEventNo] == Const.EventInfo.OFF) {
                m_DarkImageObj.SetActive(true);
            }
        }

        m_DarkSpotImageObj.SetActive(false);
        if (m_OnUseDarkSpotImage) {
            if (ApplicationController.eventInfo[m_DarkSpotImageEventNo] == Const.EventInfo.OFF) {
                m_DarkSpotImageObj.SetActive(true);
            }
        }

        m_DarkSpotImage2Obj.SetActive(false);
        if (m_OnUseDarkSpotImage2) {
            if (ApplicationController.eventInfo[m_DarkSpotImage2EventNo] == Const.EventInfo.OFF) {
                m_DarkSpotImage2Obj.SetActive(true);
            }
        }

        GameObject.FindWithTag("PanelWall").SendMessage("UnDispMoveButton");

        MoveStartProc();

        if (m_OnSaveEvent) {
            if (ApplicationController.eventInfo[m_SaveEventNo] == Const.EventInfo.OFF) {
                ApplicationController.SaveEventInfoProc(m_SaveEventNo);
            }
        }

        MoveButtonInfo moveButtonInfo = new MoveButtonInfo(m_LeftScreenNo, m_RightScreenNo, m_BackScreenNo, m_OnEventBack, m_EventNo, m_EventBackScreenNo, m_OnBeforeBack);
        GameObject.FindWithTag("PanelWall").SendMessage("SetMoveButton", moveButtonInfo);

        SetCameraPos setCameraPos = new SetCameraPos();
        ScreenCameraInfo info = setCameraPos.ScreenPos(ApplicationController.nowScreenNo);

        m_OnMove = false;
        if (m_OnMoveCamera && !CheckIgnoreMoveScreen()) {
            MoveCameraProc(info);
        }
        else {
            // On the snap path the move buttons appear and MoveEndProc runs at once, inside Start,
            // rather than after a tween.
            NoMoveCameraProc(info);
            GameObject.FindWithTag("PanelWall").SendMessage("DispMoveButton");
            MoveEndProc();
        }
    }

    void OnDestroy() {
        if (m_OnMove) {
            // Killing the sequence stops its OnComplete callback from running for a screen that no
            // longer exists.
            m_MySequence.Kill();
        }
    }

    /// <summary>
    /// Returns true when beforeScreenNo appears in m_IgnoreMoveCameraScreen, and false for an empty
    /// array.
    /// </summary>
    private bool CheckIgnoreMoveScreen() {
        bool check = false;
        for (int i = 0; i < m_IgnoreMoveCameraScreen.Length; i++) {
            if (m_IgnoreMoveCameraScreen[i] == ApplicationController.beforeScreenNo) {
                check = true;
                break;
            }
        }

        return check;
    }

    private void MoveCameraProc(ScreenCameraInfo _info) {
        ApplicationController.onMoveLock = true;
        // The move buttons come back after a fixed 0.8 seconds, independent of m_MoveCameraTime.
        StartCoroutine("CoDispMoveButton");

        float fov = 0f;
        if (ApplicationController.onAspect919) {
            fov = _info.camera919FOV;
        }
        else {
            fov = _info.cameraFOV;
        }

        m_OnMove = true;
        m_MySequence = DOTween.Sequence();
        // Only the position tween carries the completion callback. The joined rotation and FOV
        // tweens use the same duration, so all three end together.
        m_MySequence.Append(Camera.main.gameObject.transform.DOLocalMove(_info.cameraPos, m_MoveCameraTime, false).OnComplete(() => {
            m_OnMove = false;
            ApplicationController.onMoveLock = false;
            MoveEndProc();
            return;
        }));
        m_MySequence.Join(Camera.main.gameObject.transform.DOLocalRotate(_info.cameraRotate, m_MoveCameraTime, RotateMode.Fast));
        m_MySequence.Join(DOTween.To(() => { return Camera.main.GetComponent<Camera>().fieldOfView; }, (float n) => { Camera.main.GetComponent<Camera>().fieldOfView = n; }, fov, m_MoveCameraTime));
    }

    IEnumerator CoDispMoveButton() {
        yield return new WaitForSeconds(0.8f);
        GameObject.FindWithTag("PanelWall").SendMessage("DispMoveButton");
    }

    private void NoMoveCameraProc(ScreenCameraInfo _info) {
        Camera.main.transform.localPosition = _info.cameraPos;
        Camera.main.transform.localRotation = Quaternion.Euler(_info.cameraRotate);
        if (ApplicationController.onAspect919) {
            Camera.main.GetComponent<Camera>().fieldOfView = _info.camera919FOV;
        }
        else {
            Camera.main.GetComponent<Camera>().fieldOfView = _info.cameraFOV;
        }
    }

    protected virtual void MoveStartProc() {
    }

    /// <summary>
    /// Sends MoveEnd only to direct children tagged UnitShikake; DontRequireReceiver lets a child
    /// without that method pass silently.
    /// </summary>
    protected virtual void MoveEndProc() {
        foreach (Transform child in transform) {
            if (child.tag == "UnitShikake") {
                child.SendMessage("MoveEnd", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
