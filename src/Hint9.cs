/*
 * Runs a paged hint panel. Start finds the buttons and one PageN child per entry in m_ScreenNo,
 * picks the opening page and calls DispPage. DispPage moves the view to that page's screen number,
 * choosing the floor from its first digit and the camera through SetCameraPos. It then applies
 * page-specific scene changes, updates the buttons and may record an event. Arrow buttons step
 * m_PageNo by one after a short punch-scale tween; m_OnButton blocks further taps until the tween
 * finishes.
 */
using UnityEngine;
using DG.Tweening;

public class Hint9 : MonoBehaviour
{
	/// <summary>
	/// One screen number per page, in page order; its length sets the page count in Start.
	/// </summary>
	public int[] m_ScreenNo = new int[2];

	private int m_PageCount;

	private GameObject[] m_PageObj = new GameObject[2];

	/// <summary>
	/// When non-zero and equal to the current screen, the panel opens at the one-based
	/// m_StartPageNo instead of the first page.
	/// </summary>
	public int m_HintScreenNo;

	public int m_StartPageNo;

	public bool m_OnAnswer;

	public bool m_OnEvent;

	public int m_EventNo;

	/// <summary>
	/// One-based page that records the event; 0 turns recording off.
	/// </summary>
	public int m_SaveEventPageNo;

	/// <summary>
	/// The floor last moved to, so MoveFloorFromHint is sent only when a page's floor differs.
	/// </summary>
	private int m_FloorNoBK;

	protected int m_PageNo;

	/// <summary>
	/// True while a tween runs; the arrow and answer handlers ignore taps until it is cleared.
	/// </summary>
	private bool m_OnButton;

	private GameObject m_RightButtonObj;

	private GameObject m_LeftButtonObj;

	private GameObject m_AnswerButtonObj;

	private GameObject m_CloseImageObj;


    private void Start()
	{
        m_RightButtonObj = gameObject.transform.Find("HintRightButton").gameObject;
		m_LeftButtonObj = gameObject.transform.Find("HintLeftButton").gameObject;
		m_AnswerButtonObj = gameObject.transform.Find("HintAnswerButton").gameObject;
		m_CloseImageObj = gameObject.transform.Find("HintCloseButton/CloseImage").gameObject;

		/* Aspect 3:4ポジション変更 */
		if (ApplicationController.onAspect34)
		{
			// In 3:4 the answer button sits where the right button does; SetDispButton never shows
			// both, since right needs a later page and answer needs the last page.
			m_RightButtonObj.transform.localPosition = new Vector3(310f, -378f, 0f);
			m_LeftButtonObj.transform.localPosition = new Vector3(-310f, -378f, 0f);
			m_AnswerButtonObj.transform.localPosition = new Vector3(310f, -378f, 0f);
		}

		m_FloorNoBK = ApplicationController.floor;

        if (ApplicationController.taruKagiBasho == Const.TaruKagiBasho.HIDARI)
        {
            /* Page0(樽,キセル,カギ)に「左」が追加される */
            m_ScreenNo[1] = 112;
        }

        // Page count comes from m_ScreenNo, so the hierarchy needs a Page1, Page2 and so on child
        // for each entry, or Find fails in the loop below.
        m_PageCount = m_ScreenNo.Length;
		m_PageObj = new GameObject[m_PageCount];

		for(int i = 0; i < m_PageObj.Length; i++)
		{
			string pageName = "Page" + (i +1);
            m_PageObj[i] = gameObject.transform.Find(pageName).gameObject;
		}

		for(int i = 0; i < m_PageObj.Length; i++)
		{
			m_PageObj[i].SetActive(false);
		}

		if(m_HintScreenNo != 0 && ApplicationController.nowScreenNo == m_HintScreenNo)
		{
			// Converts the one-based start page to a zero-based index.
			m_PageNo = m_StartPageNo - 1;
		}
		else
		{
			m_PageNo = 0;
		}

		// Runs once, before the first DispPage, so overrides can capture scene state before
		// SetObjectState changes it.
		this.BackUpGameObjectState();

		this.DispPage();
	}

	private void DispPage()
	{
		m_PageObj[m_PageNo].SetActive(true);

        // Clears any zoom item and its hint background first, so page-specific code in
        // SetObjectState starts from an empty item view.
        GameObject.FindWithTag("ItemController").SendMessage("DeleteZoomItem");
        GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", false);

		this.SetDispFloor();
		this.SetCameraPos();
		this.SetObjectState();
		this.SetDispButton();
		this.SaveEventInfo();
	}

	protected virtual void BackUpGameObjectState()
	{

	}

	private void SetDispFloor()
	{
		// Only the first character picks the floor: 412 gives "4" and FLOOR_3F, while any first
		// character other than 1 to 5 falls to FLOOR_1F.
		string screenNoLeft = m_ScreenNo[m_PageNo].ToString().Substring(0, 1);

		int floorNo = 0;
		switch(screenNoLeft)
		{
			case "1":
                floorNo = Const.Floor.FLOOR_OKUJO;
                break;

            case "2":
				floorNo = Const.Floor.FLOOR_5F;
				break;

			case "3":
				floorNo = Const.Floor.FLOOR_4F;
				break;

			case "4":
				floorNo = Const.Floor.FLOOR_3F;
				break;

			case "5":
                floorNo = Const.Floor.FLOOR_2F;
                break;

            default:
				floorNo = Const.Floor.FLOOR_1F;
				break;
		}
			
		this.gameObject.transform.parent.SendMessage("SetFloorGuideText", floorNo);

		if(m_FloorNoBK != floorNo)
		{
			m_FloorNoBK = floorNo;

            GameObject.FindWithTag("RoomController").SendMessage("MoveFloorFromHint", floorNo);
		}
	}

	private void SetCameraPos()
	{
        var setCameraPosObj = new SetCameraPos();
        ScreenCameraInfo screenCameraInfo = setCameraPosObj.ScreenPos(m_ScreenNo[m_PageNo]);

		GameObject camera = Camera.main.gameObject;
		camera.transform.localPosition = screenCameraInfo.cameraPos;
		camera.transform.localRotation = Quaternion.Euler(screenCameraInfo.cameraRotate);

		// onAspect919 chooses the alternate field of view; position and rotation are the same for
		// both aspects.
		if(ApplicationController.onAspect919)
		{
			camera.GetComponent<Camera>().fieldOfView = screenCameraInfo.camera919FOV;
		}
		else
		{
			camera.GetComponent<Camera>().fieldOfView = screenCameraInfo.cameraFOV;
		}
	}

	private void SetDispButton()
	{
		// All three buttons are hidden, then shown as they apply: with two pages, page 0 shows
		// right, and page 1 shows left, plus answer when m_OnAnswer is set.
		m_RightButtonObj.SetActive(false);
		m_LeftButtonObj.SetActive(false);
		m_AnswerButtonObj.SetActive(false);

		int lastPageNo = m_PageObj.Length - 1;

		if(m_PageNo < lastPageNo)
		{
			m_RightButtonObj.SetActive(true);
		}

		if(m_PageNo > 0)
		{
			m_LeftButtonObj.SetActive(true);
		}

		if(m_OnAnswer && m_PageNo == lastPageNo)
		{
			m_AnswerButtonObj.SetActive(true);
		}
	}

	private void OnRightButton()
	{
		if(m_OnButton)
		{
			return;
		}

		// Set before the tween starts, so a second tap during the 0.1 second punch cannot advance
		// twice.
		m_OnButton = true;

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        Vector3 vec = new Vector3(0.5f, 0.5f, 0.5f);
        float duration = 0.1f;
        int vibrato = 1;
        float elasticity = 0.0f;

        // The page changes only in OnComplete, and only the visibility set by SetDispButton keeps
        // m_PageNo within range.
        m_RightButtonObj.transform.Find("RightImageObj").transform.DOPunchScale(vec, duration, vibrato, elasticity).OnComplete(()=>
        {
        	m_PageObj[m_PageNo].SetActive(false);
        	m_PageNo++;
        	this.DispPage();

            m_OnButton = false;
        });
	}

	protected virtual void SetObjectState()
	{
		// Only page one is adjusted here, moving TapImage left under the same HIDARI condition
		// that changes m_ScreenNo[1] in Start.
		switch(m_PageNo + 1)
		{
			case 1:
                if (ApplicationController.taruKagiBasho == Const.TaruKagiBasho.HIDARI)
                {
                    /* TAPアイコンの場所を左へ移動 */
                    GameObject tapObjPage1 = this.gameObject.transform.Find("Page1/TapImage").gameObject;
                    tapObjPage1.transform.localPosition = new Vector3(-220.8f, -196.5f, 0f);
                }
                break;
		}
	}

	private void SaveEventInfo()
	{
		if(!m_OnEvent)
		{
			return;
		}

		if(m_SaveEventPageNo == 0)
		{
			return;
		}

		// Saves when the shown page matches m_SaveEventPageNo and the flag is still OFF; for
		// example, m_SaveEventPageNo 2 saves on m_PageNo 1.
		if(m_SaveEventPageNo == m_PageNo + 1 && ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.OFF)
		{
			ApplicationController.SaveEventInfoProc(m_EventNo);
		}
	}

	private void OnLeftButton()
	{
		if(m_OnButton)
		{
			return;
		}

		m_OnButton = true;

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        Vector3 vec = new Vector3(0.5f, 0.5f, 0.5f);
        float duration = 0.1f;
        int vibrato = 1;
        float elasticity = 0.0f;

        m_LeftButtonObj.transform.Find("LeftImageObj").transform.DOPunchScale(vec, duration, vibrato, elasticity).OnComplete(()=>
        {
            m_PageObj[m_PageNo].SetActive(false);
            m_PageNo--;
            this.DispPage();

            m_OnButton = false;
        });
	}

	private void OnAnserButton()
	{
		if(m_OnButton)
		{
			return;
		}

		m_OnButton = true;

        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        Vector3 vec = new Vector3(0.5f, 0.5f, 0.5f);
        float duration = 0.1f;
        int vibrato = 1;
        float elasticity = 0.0f;

        m_AnswerButtonObj.transform.Find("AnswerImageObj").transform.DOPunchScale(vec, duration, vibrato, elasticity).OnComplete(()=>
       	{
            // Debug.isDebugBuild (editor and development builds) opens DispAnswerBoard; other
            // builds send DispWatchAdsAnswerBoard.
            if (Debug.isDebugBuild)
            {
                GameObject.FindWithTag("UIController").SendMessage("DispAnswerBoard");
            }
            else
            {
                GameObject.FindWithTag("UIController").SendMessage("DispWatchAdsAnswerBoard");
            }
            
            m_OnButton = false;
        });
	}

	/// <summary>
	/// Sends CloseProc to the parent once the punch tween on the close image completes.
	/// </summary>
	private void OnCloseButton()
	{
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlaySystemButtonTapSound");

        Vector3 vec = new Vector3(0.5f, 0.5f, 0.5f);
        float duration = 0.1f;
        int vibrato = 1;
        float elasticity = 0.0f;

        m_CloseImageObj.transform.DOPunchScale(vec, duration, vibrato, elasticity).OnComplete(()=>
       	{
        	this.gameObject.transform.parent.SendMessage("CloseProc");
        });
	}

	protected virtual void RestoreGameObject()
	{

	}
}
