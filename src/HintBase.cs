/*
 * Drives one multi-page hint screen in which each page carries a scene screen number, and showing
 * a page moves the room floor, the main camera and the buttons to match it. Start caches the
 * buttons and page children and sets the dark spot overlays. It then picks the first page and
 * calls BackUpGameObjectState before the first DispPage, so subclasses can record state before
 * SetObjectState changes it. Page and answer buttons play a short punch tween and act only when it
 * completes, with m_OnButton blocking further taps until then. Close hands control to the parent's
 * CloseProc, which in HintBoard sends RestoreGameObject to the hint object so subclasses can undo
 * their changes.
 */
using UnityEngine;
using DG.Tweening;

public class HintBase : MonoBehaviour{

	//　ヒント画面の配置
	public int[]		m_ScreenNo = new int[2];
	private int			m_PageCount;
	/// <summary>
	/// When nonzero and equal to ApplicationController.nowScreenNo at start, the hint opens on
	/// m_StartPageNo, which is 1-based, so 3 opens index 2.
	/// </summary>
	public int			m_HintScreenNo;
	public int			m_StartPageNo;
	public bool			m_OnAnswer;
	//EventInfo
	public bool			m_OnEvent;
	public int			m_EventNo;
	/// <summary>
	/// 1-based page on which m_EventNo is recorded as happened; 0 turns this off.
	/// </summary>
	public int			m_SaveEventPageNo;

	private GameObject[]m_PageObj = new GameObject[2];
	/// <summary>
	/// Floor the room was last moved to, so MoveFloorFromHint is sent only when a page changes
	/// floor; seeded with ApplicationController.floor.
	/// </summary>
	private int			m_FloorNoBK;
	public bool			m_UseDarkSpotImage;
	public bool			m_UseDarkSpotImage2;
	/// <summary>
	/// Zero-based index shared by m_PageObj and m_ScreenNo.
	/// </summary>
	protected int		m_PageNo;
	/// <summary>
	/// True while a page or answer button's punch tween plays; taps on those buttons are ignored
	/// until its OnComplete clears it.
	/// </summary>
	private bool		m_OnButton;

	// Button
	private GameObject	m_RightButtonObj;
	private GameObject	m_LeftButtonObj;
	private GameObject	m_AnswerButtonObj;
	private GameObject 	m_CloseImageObj;

	// ツマミ
	private GameObject	m_DarkSpotImageObj;
	private GameObject	m_DarkSpotImage2Obj;

	/// <summary>
	/// Start関数
	/// </summary>
	void Start () {
		m_RightButtonObj = gameObject.transform.Find("HintRightButton").gameObject;
		m_LeftButtonObj = gameObject.transform.Find("HintLeftButton").gameObject;
		m_AnswerButtonObj = gameObject.transform.Find("HintAnswerButton").gameObject;
		m_CloseImageObj = gameObject.transform.Find("HintCloseButton/CloseImage").gameObject;

		// On 3:4 screens Right and Answer share one spot, which works because SetDispButton never
		// shows both at once.
		if (ApplicationController.onAspect34) {
			m_RightButtonObj.transform.localPosition = new Vector3(310.0f, -378.0f, 0);
			m_LeftButtonObj.transform.localPosition = new Vector3(-310.0f, -378.0f, 0);
			m_AnswerButtonObj.transform.localPosition = new Vector3(310.0f, -378.0f, 0);
		}

		m_FloorNoBK = ApplicationController.floor;

		//　ゲーム中　ヒント画像ファイルを使用し、画像枚数の取得
		m_PageCount = m_ScreenNo.Length;
		//　各ページのゲームオブジェクトを保持
		m_PageObj = new GameObject[m_PageCount];
		for( int i = 0; i < m_PageObj.Length; ++i ){
			string searchWord = "Page" + ( i + 1 );
			// Each child must be named Page1, Page2 and so on up to the screen count; a missing
			// one makes Find return null, and the .gameObject access then throws.
			m_PageObj[i] = gameObject.transform.Find( searchWord ).gameObject;
		}

		m_DarkSpotImageObj = GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkSpotImage" ).gameObject;
		// Both overlays are switched off first so only the ones flagged for this hint end up on;
		// HintBoard saved their earlier state and restores it on close.
		m_DarkSpotImageObj.SetActive( false );
		m_DarkSpotImage2Obj = GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkSpotImage2" ).gameObject;
		m_DarkSpotImage2Obj.SetActive( false );

		if (m_UseDarkSpotImage) {
			m_DarkSpotImageObj.SetActive (true);
		}

		if (m_UseDarkSpotImage2) {
			m_DarkSpotImage2Obj.SetActive (true);
		}

		// Every page starts hidden; DispPage activates only the current one.
		for( int i = 0; i < m_PageObj.Length; ++i ){
			m_PageObj[i].SetActive( false );
		}

		if( m_HintScreenNo != 0 && ApplicationController.nowScreenNo == m_HintScreenNo ){
			m_PageNo = m_StartPageNo - 1;
		}else{
			m_PageNo = 0;
		}

		BackUpGameObjectState(); //　ヒントで変更されるゲームオブジェクトの状態をバックアップ

		DispPage();
	}

	/// <summary>
	/// 画像ページの表示処理
	/// </summary>
	private void DispPage(){
		// Called from Start and after each page turn; floor and camera follow this page's screen
		// number before the SetObjectState hook runs.
		m_PageObj[m_PageNo].SetActive( true );												//　画像ページを表示
		GameObject.FindWithTag( "ItemController" ).SendMessage( "DeleteZoomItem" );			//　オーバービューを解除
		GameObject.FindWithTag( "ItemController" ).SendMessage( "DispZoomItemBGForHint", false );//　オーバービューの黒背景を表示
		SetDispFloor();
		SetCameraPos();																	//　カメラの移動
		SetObjectState();																//　次ページ移ったときに変更したいゲームオブジェクトの状態を記述
		SetDispButton();
		// Runs on every page shown, the first one included.
		SaveEventInfo();

	}

	/// <summary>
	/// Hook called once from Start, before the first page is shown; empty here.
	/// </summary>
	virtual protected void BackUpGameObjectState(){
	}

	/// <summary>
	/// フロア切替
	/// </summary>
	private void SetDispFloor(){

		// Only the first digit of the screen number picks the floor: 2105 gives "2", so FLOOR_5F,
		// and any other leading digit falls to FLOOR_1F.
		string screenNoHead = m_ScreenNo[m_PageNo].ToString().Substring(0,1);

		int floorNo = 0;
		switch( screenNoHead ){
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

		// The guide text is sent on every page, even when the floor stays the same.
		this.transform.parent.SendMessage ("SetFloorGuideText", floorNo);

		// Example: pages on screens 3010 and then 3020 both map to FLOOR_4F, so the second page
		// sends no floor move.
		if( m_FloorNoBK != floorNo ){
			m_FloorNoBK = floorNo;
			GameObject.FindWithTag( "RoomController" ).SendMessage( "MoveFloorFromHint", floorNo );
		}
	}

	/// <summary>
	/// カメラの位置を移動
	/// </summary>
	private void SetCameraPos(){
		// A new SetCameraPos maps this page's screen number to position, rotation and field of
		// view; the 9:19 aspect uses its own FOV value.
		SetCameraPos setCameraPosObj = new SetCameraPos();
		ScreenCameraInfo screenCameraInfo = setCameraPosObj.ScreenPos( m_ScreenNo[m_PageNo] );
		GameObject cameraObj = Camera.main.gameObject;
		cameraObj.transform.localPosition = screenCameraInfo.cameraPos;
		cameraObj.transform.localRotation = Quaternion.Euler( screenCameraInfo.cameraRotate );
		if (ApplicationController.onAspect919) {
			cameraObj.GetComponent<Camera> ().fieldOfView = screenCameraInfo.camera919FOV;
		} else {
			cameraObj.GetComponent<Camera> ().fieldOfView = screenCameraInfo.cameraFOV;
		}
	}

	/// <summary>
	/// ボタンの表示制御
	/// </summary>
	private void SetDispButton(){

		// ボタン非表示
		m_RightButtonObj.SetActive( false );
		m_LeftButtonObj.SetActive( false );
		m_AnswerButtonObj.SetActive( false );

		int lastIndexPageNo = m_PageObj.Length - 1;

		// With three pages, index 0 shows Right only, index 1 shows Left and Right, and index 2
		// shows Left, plus Answer when m_OnAnswer is set; a single page shows at most Answer.
		if( m_PageNo < lastIndexPageNo ){
			m_RightButtonObj.SetActive( true );
		}

		if( m_PageNo > 0 ){
			m_LeftButtonObj.SetActive( true );
		}

		if( m_OnAnswer == true && m_PageNo == lastIndexPageNo ){
			m_AnswerButtonObj.SetActive( true );
		}

	}

	/// <summary>
	/// RightButton押下時の処理
	/// </summary>
	private void OnRightButton(){

		// All page and answer buttons share this flag, so a tap during any running punch tween is
		// dropped.
		if( m_OnButton == true ){
			return;
		}

		m_OnButton = true;

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		// ボタン演出
		Transform rightImageObj = m_RightButtonObj.transform.Find("RightImageObj").transform;
		// The page changes in OnComplete, after the 0.1 s punch, and the flag clears only then;
		// the increment relies on Right being hidden on the last page.
		rightImageObj.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.1f, 1, 0f).OnComplete (() => {
			m_PageObj[m_PageNo].SetActive( false );	// 現在のページを非表示
			m_PageNo++;								// 次のページに進める
			DispPage();								// ページを表示
			m_OnButton = false;
		});
		
	}

	/// <summary>
	/// 各ヒント画面の処理
	/// </summary>
	virtual protected void SetObjectState(){
	}

	/// <summary>
	/// Event発生したか情報を保存
	/// </summary>
	private void SaveEventInfo(){
		// Nothing is saved unless m_OnEvent is set and a page is chosen.
		if( m_OnEvent == false ){
			return;
		}

		if( m_SaveEventPageNo == 0 ){
			return;
		}

		// 指定ページを表示した時、EventInfoを保存する
		if( (m_SaveEventPageNo == m_PageNo + 1) && ( ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.OFF ) ){
			ApplicationController.SaveEventInfoProc(m_EventNo);
		}
	}


	/// <summary>
	/// LeftButton押下時の処理
	/// </summary>
	private void OnLeftButton(){

		if( m_OnButton == true ){
			return;
		}

		m_OnButton = true;

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		// ボタン演出
		Transform leftImageObj = m_LeftButtonObj.transform.Find("LeftImageObj").transform;
		// Mirrors OnRightButton; the decrement relies on Left being hidden on index 0.
		leftImageObj.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.1f, 1, 0f).OnComplete (() => {
			m_PageObj[m_PageNo].SetActive( false );	// 現在のページを非表示
			m_PageNo--;								// 前のページに戻す
			DispPage();								// ページを表示
			m_OnButton = false;
		});
	}

	/// <summary>
	/// AnswerButton押下時の処理
	/// </summary>
	private void OnAnserButton(){

		if( m_OnButton == true ){
			return;
		}

		m_OnButton = true;

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		// ボタン演出
		Transform answerImageObj = m_AnswerButtonObj.transform.Find("AnswerImageObj").transform;
		answerImageObj.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.1f, 1, 0f).OnComplete (() => {
			// Debug builds open the answer board directly; other builds send
			// DispWatchAdsAnswerBoard instead.
			if( Debug.isDebugBuild == true ){
				//　解答盤表示
				GameObject.FindWithTag( "UIController" ).SendMessage( "DispAnswerBoard" );
			}else{
				GameObject.FindWithTag( "UIController" ).SendMessage( "DispWatchAdsAnswerBoard" );
			}
			m_OnButton = false;
		});
	}

	/// <summary>
	/// 閉じるボタンで画像ファイルを破棄
	/// </summary>
	private void OnCloseButton(){

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		// After the punch tween, control goes to the parent's CloseProc, which in HintBoard
		// restores the scene and destroys the board along with this hint.
		m_CloseImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.1f, 1, 0f).OnComplete (() => {
			this.gameObject.transform.parent.SendMessage( "CloseProc" );
		});
	}

	// ヒント終了時の処理
	virtual protected void RestoreGameObject(){
	}
}
