/*
 * Drives a paged hint view. Start finds the child objects Page1 to PageN, one per entry in
 * m_ScreenNo, hides them, lets the subclass cache objects through BackUpGameObjectState, and shows
 * the first page. Each page change runs DispPage, which clears zoomed items, moves the room to the
 * page's floor, points the main camera at the page's screen, calls the subclass SetObjectState and
 * updates the arrow buttons. Subclasses switch on m_PageNo + 1, so their cases are 1-based page
 * numbers. Closing calls RestoreGameObject before the parent's CloseProc.
 */
using UnityEngine;

using DG.Tweening;

public class AnswerBase : MonoBehaviour
{
	private GameObject[] m_PageObj;

	private int m_PageCount;

	public bool m_OnEvent;

	public int m_EventNo;

	/// <summary>
	/// 1-based page whose display records event m_EventNo; 0 turns saving off.
	/// </summary>
	public int m_SaveEventPageNo;

	private int m_FloorNoBK;

	protected int m_PageNo;

	/// <summary>
	/// Its length sets the page count, and each entry picks the camera view and floor for that
	/// page.
	/// </summary>
	public int[] m_ScreenNo = new int[2];

	private bool m_OnButton;

	private GameObject m_RightButtonObj;

	private GameObject m_LeftButtonObj;

	private GameObject m_CloseImageObj;

	private void Start()
	{
		m_RightButtonObj = gameObject.transform.Find("HintRightButton").gameObject;
		m_LeftButtonObj = gameObject.transform.Find("HintLeftButton").gameObject;
		m_CloseImageObj = gameObject.transform.Find("HintCloseButton/CloseImage").gameObject;

		if (ApplicationController.onAspect34) {
			m_RightButtonObj.transform.localPosition = new Vector3(310f, -378f, 0f);
			m_LeftButtonObj.transform.localPosition = new Vector3(-310f, -378f, 0f);
		}

        // Starting from the current floor means the first page moves the room only if its floor is
        // different.
        m_FloorNoBK = ApplicationController.floor;
        m_PageCount = m_ScreenNo.Length;
        m_PageObj = new GameObject[m_PageCount];
        for (int i = 0; i < m_PageObj.Length; i++) {
            string _pageName = "Page" + (i + 1);
            m_PageObj[i] = gameObject.transform.Find(_pageName).gameObject;
        }
        for (int i = 0; i < m_PageObj.Length; i++) {
            m_PageObj[i].SetActive(false);
        }
        BackUpGameObjectState();

        DispPage();
    }

    private void DispPage()
    {
		m_PageObj[m_PageNo].SetActive(true);
		// The zoom item and its background are cleared before SetObjectState so that a page can
		// show its own again, as page 1 of Answer36 does.
		GameObject.FindWithTag("ItemController").SendMessage("DeleteZoomItem");
		GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", false);
		SetDispFloor();
        SetCameraPos();
        SetObjectState();
		SetDispButton();
		SaveEventInfo();
	}

	protected virtual void BackUpGameObjectState()
	{
	}

	private void SetDispFloor()
	{
        // The floor comes from the first decimal digit of the screen number: 412 gives "4", which
        // maps to the 3F. Digits 1 to 5 map from the roof down to the 2F; any other first
        // character, such as 0 or a minus sign, falls to the 1F.
        string _screenNo = m_ScreenNo[m_PageNo].ToString().Substring(0, 1);
        int _floorNo = 0;
        switch (_screenNo) {
            case "1":
                _floorNo = Const.Floor.FLOOR_OKUJO;
                break;
            case "2":
                _floorNo = Const.Floor.FLOOR_5F;
                break;
            case "3":
                _floorNo = Const.Floor.FLOOR_4F;
                break;
            case "4":
                _floorNo = Const.Floor.FLOOR_3F;
                break;
            case "5":
                _floorNo = Const.Floor.FLOOR_2F;
                break;
            default:
                _floorNo = Const.Floor.FLOOR_1F;
                break;
        }
        transform.parent.SendMessage("SetFloorGuideText", _floorNo);
        if (m_FloorNoBK != _floorNo) {
            m_FloorNoBK = _floorNo;
            GameObject.FindWithTag("RoomController").SendMessage("MoveFloorFromHint", _floorNo);
        }
    }

    private void SetCameraPos()
	{
		SetCameraPos _cameraPos = new SetCameraPos();
        ScreenCameraInfo _cameraInfo = _cameraPos.ScreenPos(m_ScreenNo[m_PageNo]);
		GameObject _cameraObj = Camera.main.gameObject;
		_cameraObj.transform.localPosition = _cameraInfo.cameraPos;
		_cameraObj.transform.localRotation = Quaternion.Euler(_cameraInfo.cameraRotate);

        if (ApplicationController.onAspect919) {
            _cameraObj.GetComponent<Camera>().fieldOfView = _cameraInfo.camera919FOV;
        } else {
            _cameraObj.GetComponent<Camera>().fieldOfView = _cameraInfo.cameraFOV;
        }
	}

    private void SetDispButton()
	{
		m_RightButtonObj.SetActive(false);
		m_LeftButtonObj.SetActive(false);
		// With three pages, page 0 shows only the right button, page 1 shows both and page 2 shows
		// only the left; a single page shows neither.
		int _pageMaxNo = m_PageObj.Length - 1;
		if (m_PageNo < _pageMaxNo) {
			m_RightButtonObj.SetActive(true);
		}
		if (m_PageNo > 0) {
			m_LeftButtonObj.SetActive(true);
		}
	}

	private void OnRightButton()
	{
		// m_OnButton blocks further taps until the 0.1 s punch tween completes and the page has
		// changed, so each tween moves exactly one page.
		if (m_OnButton) {
			return;
		}
		m_OnButton = true;
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

		var _vector = new Vector3(0.5f, 0.5f, 0.5f);
		var _duration = 0.1f;
		var _vibrato = 1;
		var _elasticity = 0f;
		var _onComplete = new TweenCallback(() => {
			m_PageObj[m_PageNo].SetActive(false);
			m_PageNo++;
			DispPage();
			m_OnButton = false;
		});
		m_RightButtonObj.transform.Find("RightImageObj").transform.DOPunchScale(_vector, _duration, _vibrato, _elasticity)
			.OnComplete(_onComplete);
	}

	protected virtual void SetObjectState()
	{
	}

	private void SaveEventInfo()
	{
		if (!m_OnEvent) {
			return;
		}
		// Saves only when the shown 1-based page equals m_SaveEventPageNo and the event is still
		// OFF: with m_SaveEventPageNo 3, showing m_PageNo 2 saves it once.
		if (m_SaveEventPageNo == 0) {
			return;
		}
		if (m_SaveEventPageNo == m_PageNo + 1 && ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.OFF) {
			ApplicationController.SaveEventInfoProc(m_EventNo);
		}
	}

	private void OnLeftButton()
	{
		if (m_OnButton) {
			return;
		}
		m_OnButton = true;
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

		var _vector = new Vector3(0.5f, 0.5f, 0.5f);
		var _duration = 0.1f;
		var _vibrato = 1;
		var _elasticity = 0f;
		var _onComplete = new TweenCallback(() => {
			m_PageObj[m_PageNo].SetActive(false);
			m_PageNo--;
			DispPage();
			m_OnButton = false;
		});
		m_LeftButtonObj.transform.Find("LeftImageObj").transform.DOPunchScale(_vector, _duration, _vibrato, _elasticity)
			.OnComplete(_onComplete);
	}

	private void OnCloseButton()
	{
		GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

		var _vector = new Vector3(0.5f, 0.5f, 0.5f);
		var _duration = 0.1f;
		var _vibrato = 1;
		var _elasticity = 0f;

		var _onComplete = new TweenCallback(() => {
			// RestoreGameObject runs first, while this object still exists, and then the parent's
			// CloseProc.
			RestoreGameObject();
			transform.parent.SendMessage("CloseProc");
		});
		m_CloseImageObj.transform.DOPunchScale(_vector, _duration, _vibrato, _elasticity)
			.OnComplete(_onComplete);
	}

	protected virtual void RestoreGameObject()
	{
	}
}
