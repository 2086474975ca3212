/*
 * Runs the flow between the title, gameplay and clear screens, and spawns the modal boards the
 * game asks for. Unity's SendMessage calls methods by name whatever their access, so these private
 * methods can be reached from other objects, as ZoomMemoBoard does for the zoom-board pair. This
 * class mostly talks to other controllers through tag lookups plus SendMessage. State that lasts
 * across calls lives in ApplicationController's static flags and in the title, clear-animation and
 * flash objects held here. The clear sequence is ordered in time: FlashImage must assign the flash
 * object before FadeOut reads it.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

using DG.Tweening; 

public class UIController : MonoBehaviour {

	/// <summary>
	/// The three screen roots. DispTitle and DispGamePlay each leave exactly one of them active.
	/// The clear flow hides title and game first and turns the clear root on only once the white
	/// flash is fully opaque.
	/// </summary>
	public GameObject m_TitleUIObj;
	public GameObject m_GameObj;
	public GameObject m_ClearObj;

	public GameObject m_GameButtonGroupObj;
	public GameObject m_MenuButtonGroupObj;
	public GameObject m_PanelWallCanvasObj;

	public GameObject m_LockImageObj;

	/// <summary>
	/// Menu, hint, ad and other system boards are parented here, and so is the magic wand board
	/// rather than itemCanvasParent.
	/// </summary>
	public RectTransform canvasParent; 
	public RectTransform itemCanvasParent; 
	public GameObject m_MenuBoardPrefab;
	public GameObject m_HowToPlayBoardPrefab;
	public GameObject m_LanguageBoardPrefab;
	public GameObject m_SoundBoardPrefab;
	public GameObject m_ZoomItemBoardPrefab;
	public GameObject m_ZoomMemoBoardPrefab;
	public GameObject m_ZoomBookBoardPrefab;
	public GameObject m_WatchAdsBoardPrefab;
	public GameObject m_WatchAdsAnswerBoardPrefab;
	public GameObject m_NewGameKakuninBoardPrefab;
	public GameObject m_HintBoardPrefab;
	public GameObject m_AnswerBoardPrefab;
	public GameObject m_ErrorAdsBoardPrefab;

	//position 対応用
	public GameObject m_TitleObj;
	public GameObject m_TitleButtonObj;
	public GameObject m_TitleMenuButtonObj;
	public GameObject m_MyAdsBannerButtonObj;
	public GameObject m_TitleBrarodexBannerButtonObj;
	public GameObject m_MenuObj;
	public GameObject m_MoveButtonObj;
	public GameObject m_ItemObj;
	public GameObject m_ClearMyAdsBannerButtonObj;
	public GameObject m_ClearButtonObj;
	public GameObject m_BrarodexBannerButtonObj;

	public GameObject m_MenuButtonObj;
	public GameObject m_MusicButtonObj;
	public GameObject m_HintButtonObj;
	public GameObject m_FloorGuideObj;

	private GameObject m_DebugObj;

	/// <summary>
	/// Created lazily by SetTitle and unconditionally by SetClear, and destroyed by DispGamePlay.
	/// </summary>
	private GameObject m_TitleGameObj;
	/// <summary>
	/// Created by SetClear and destroyed by the next SetTitle.
	/// </summary>
	private GameObject m_ClearAnimeObj;

	/// <summary>
	/// Found by FlashImage and read again by FadeOut, so FadeOut depends on FlashImage having run
	/// first.
	/// </summary>
	private GameObject flashImageObj;

	public GameObject m_ZoomMagicWandBoardPrefab;
	public GameObject m_ZoomBookOfFireBoardPrefab;
	public GameObject m_ZoomBookOfTeleportBoardPrefab;
	public GameObject m_ShikakeBookOfTimeBoardPrefab;
	public GameObject m_TimeStopBoardPrefab;
	public GameObject m_ShikakeBookOfRepairBoardPrefab;
	public GameObject m_MoveFloorBoardPrefab;

	public Text m_FloorGuideText;

	// Use this for initialization
	void Awake () {
		// Keeps this controller and its field state alive across the scene load that DispGameScene
		// requests.
		DontDestroyOnLoad (this.gameObject);
	}

	// 一回だけ実行する。
	private void InitUI(){
		// With neither aspect flag set, the authored layout is kept. onAspect34 is tested first,
		// so if both were set only the 3:4 positions would apply. The Find below assumes a child
		// named Image exists, since Transform.Find returns null otherwise.
		if(ApplicationController.onAspect34){
			//3:4
			m_TitleObj.transform.localPosition = new Vector3(20f, 200f, 0f);
			var titleImageRect= m_TitleObj.transform.Find("Image").GetComponent<RectTransform>();
			titleImageRect.sizeDelta = new Vector2(450f,450f);
			m_MenuButtonObj.transform.localPosition = new Vector3(-310f, 0f, 0f);
			m_MusicButtonObj.transform.localPosition = new Vector3(-210f, 0f, 0f);
			m_HintButtonObj.transform.localPosition = new Vector3(310f, 0f, 0f);
			m_FloorGuideObj.transform.localPosition = new Vector3(310f,-85.5f, 0f);
		}else if(ApplicationController.onAspect919){
			//19.5:9
			//Title
			m_TitleObj.transform.localPosition = new Vector3(22f, 250f, 0f);
			m_TitleButtonObj.transform.localPosition = new Vector3(0f, -250f, 0f);
			m_TitleMenuButtonObj.transform.localPosition = new Vector3(0f, -350f, 0f);
			m_MyAdsBannerButtonObj.transform.localPosition = new Vector3(0f, 470f, 0f);
			m_TitleBrarodexBannerButtonObj.transform.localPosition = new Vector3(0f, -500f, 0f);

			//Ingame
			m_MenuObj.transform.localPosition = new Vector3(0f, 468f, 0f);
			m_LockImageObj.transform.localPosition = new Vector3(0f, 468f, 0f);
			m_MoveButtonObj.transform.localPosition = new Vector3(0f, -320f, 0f);
			m_ItemObj.transform.localPosition = new Vector3(0f, -428f, 0f);

			//Clear
			m_ClearMyAdsBannerButtonObj.transform.localPosition = new Vector3(0f, 470f, 0f);
			m_ClearButtonObj.transform.localPosition = new Vector3(0f, -340f, 0f);
			m_BrarodexBannerButtonObj.transform.localPosition = new Vector3(0f, -500f, 0f);
		}
	}

	private void DispTitle(){
		// Releases assets nothing references any more before the title scene object is loaded from
		// Resources.
		Resources.UnloadUnusedAssets();

		SetTitle();

		// FindWithTag returns null when nothing carries the tag, so a PanelWall-tagged object must
		// exist here. The same holds for each unguarded tag lookup below.
		GameObject.FindWithTag("PanelWall").SendMessage("ClearScreen");

		GameObject mainCameraObj=Camera.main.gameObject;

		mainCameraObj.transform.localPosition=new Vector3(0f,38.3f,15.7f);
		mainCameraObj.transform.localRotation=Quaternion.Euler(new Vector3(63.8f,180f,0f));

		// Taller 19.5:9 screens get a steeper pitch (67.3° instead of 63.8°) and a wider field of
		// view, 99.7° against 90°.
		if(ApplicationController.onAspect919){
			mainCameraObj.transform.localRotation=Quaternion.Euler(new Vector3(67.3f,180f,0f));
			mainCameraObj.GetComponent<Camera>().fieldOfView=99.7f;
		}else{
			mainCameraObj.GetComponent<Camera>().fieldOfView=90f;
		}

		ApplicationController.nowScreenNo=0;

		m_TitleUIObj.SetActive(true);
		m_GameObj.SetActive(false);
		m_ClearObj.SetActive(false);

		GameObject.FindWithTag("ItemController").SendMessage("SetActiveItemCamera",false);

		// Every GameController-tagged object is told to stop its music, whereas DispGamePlay sends
		// GameStart only to the first one FindWithTag returns.
		GameObject[] gcObj=GameObject.FindGameObjectsWithTag("GameController");
		for (int i=0; i<gcObj.Length; i++) {
			gcObj[i].SendMessage("StopMusic");
		}
	}

	private void SetTitle(){
		// Created only once. Repeated trips to the title reuse it until DispGamePlay destroys it;
		// after that, Unity's null comparison is true again and a fresh copy is loaded.
		if(m_TitleGameObj==null){
			m_TitleGameObj=Instantiate(Resources.Load("Original/TitleGameObj")) as GameObject;
			m_TitleGameObj.transform.localPosition=new Vector3(0f,0f,0f);
			m_TitleButtonObj.transform.localRotation=Quaternion.identity;
		}
		if(m_ClearAnimeObj!=null){
			Destroy(m_ClearAnimeObj);
		}

		GameObject roomObj=GameObject.FindWithTag("RoomController");

		// The room lookup is guarded, so the title can appear with no RoomController-tagged
		// object. SetClear makes the same call unguarded.
		if(roomObj!=null){
			GameObject.FindWithTag("RoomController").SendMessage("UnDispFloor");
		}
	}

	private void StartNewGame(){
		// Set before the delayed load request, so the flag is already in place when LoadGameScene
		// runs 1.5 s later.
		ApplicationController.onNewGame=true;

		//カメラを動かして一拍おいてシーン切り替え
		StartCoroutine(DelayLoadGame());

		// The camera move lasts 3 s while DelayLoadGame fires at 1.5 s, so the load is requested
		// halfway through the move.
		Camera.main.gameObject.transform.DOLocalMove(new Vector3(0.074f,24.575f,4.815f),3.0f,false);
	}

	private IEnumerator DelayLoadGame(){
		yield return new WaitForSeconds(1.5f);

		DispGameScene();
	}

	private void DispGameScene(){
		GameObject.FindWithTag("ApplicationController").SendMessage("LoadGameScene");
	}

	private void StartLoadGame(){
		// Same load request as a new game, but with the flag cleared and no camera move or delay.
		ApplicationController.onNewGame=false;

		DispGameScene();
	}

	private void DispGamePlay(){
		if(m_TitleGameObj!=null){
			Destroy(m_TitleGameObj);
		}

		// SetRoom is sent before items are initialised and the game is started. The lock image
		// starts hidden each time gameplay is shown.
		GameObject.FindWithTag("RoomController").SendMessage("SetRoom");
		
		m_TitleUIObj.SetActive(false);
		m_GameObj.SetActive(true);
		m_ClearObj.SetActive(false);
		m_LockImageObj.SetActive(false);

		GameObject.FindWithTag("ItemController").SendMessage("InitItemProc");
		GameObject.FindWithTag("GameController").SendMessage("GameStart");
	}

	private void DispGameClear(){
		ApplicationController.SaveEventInfoProc(0);
		
		m_TitleUIObj.SetActive(false);
		m_GameObj.SetActive(false);

		GameObject.FindWithTag("PanelWall").SendMessage("ClearScreen");
		GameObject.FindWithTag("ItemController").SendMessage("SetActiveItemCamera",false);

		StartCoroutine("FlashImage");
	}

	/// <summary>
	/// Timeline from the call: at 1 s the flash appears transparent and clear music starts. It
	/// reaches full white at 3.5 s, when the clear screen is swapped in underneath and FadeOut
	/// starts. FadeOut waits until 4.5 s, fades out by 6.0 s, then hides the flash.
	/// </summary>
	private IEnumerator FlashImage() {
		yield return new WaitForSeconds(1.0f);

		// Needs an active FadeObj-tagged object with a child named EscapeFlashImage.
		// Transform.Find also returns inactive children, which is why the child can be switched on
		// here.
		flashImageObj=GameObject.FindWithTag("FadeObj").transform.Find("EscapeFlashImage").gameObject;
		flashImageObj.SetActive(true);
		var image=flashImageObj.GetComponent<Image>();
		// Alpha is reset to 0 so each run fades in from fully transparent, whatever the image was
		// left at.
		image.color=new Color32(255,255,255,0);

		GameObject[] gcObj=GameObject.FindGameObjectsWithTag("GameController");
		for (int i=0; i<gcObj.Length; i++) {
			gcObj[i].SendMessage("PlayClearMusic");
		}

		// DOTween.To drives the colour through the getter and setter. Color32 255 converts to 1.0
		// in Color, so only alpha moves, from 0 to 1.
		DOTween.To(
			() => image.color, 
			(color) => image.color = color, 
			new Color32(255,255,255,255), 
			2.5f
			).OnComplete(() => 
			{
				DispGameClearUI();
				StartCoroutine(FadeOut());
			});
	}

	private IEnumerator FadeOut() {
		yield return new WaitForSeconds(1.0f);

		var image=flashImageObj.GetComponent<Image>();

		DOTween.To(
			() => image.color, 
			(color) => image.color = color, 
			new Color32(255,255,255,0), 
			1.5f
			).OnComplete(() => 
			{
				flashImageObj.SetActive(false);
			});
	}

	private void DispGameClearUI(){
		m_TitleUIObj.SetActive(false);
		m_GameObj.SetActive(false);
		m_ClearObj.SetActive(true);

		// Only the congrats image size depends on aspect: 500 for 3:4, 580 for 19.5:9, and
		// unchanged otherwise.
		if(ApplicationController.onAspect34){
			var imageRect= m_ClearObj.transform.Find("CongratsImage").GetComponent<RectTransform>();
			imageRect.sizeDelta = new Vector2(500f,500f);
		}else if(ApplicationController.onAspect919){
			
			var imageRect= m_ClearObj.transform.Find("CongratsImage").GetComponent<RectTransform>();
			imageRect.sizeDelta = new Vector2(580f,580f);
		}

		GameObject mainCameraObj=Camera.main.gameObject;

		mainCameraObj.transform.localPosition=new Vector3(13.8f,14.7f,46.3f);
		mainCameraObj.transform.localRotation=Quaternion.Euler(new Vector3(3.296f,193.16f,0f));

		if(ApplicationController.onAspect919){
			mainCameraObj.GetComponent<Camera>().fieldOfView=99.7f;
		}else{
			mainCameraObj.GetComponent<Camera>().fieldOfView=90f;
		}

		SetClear();
	}

	private void SetClear(){
		// The title scene object is recreated as the clear backdrop alongside the clear animation.
		// SetTitle later destroys the animation and keeps this object.
		m_TitleGameObj=Instantiate(Resources.Load("Original/TitleGameObj")) as GameObject;
		m_TitleGameObj.transform.localPosition=new Vector3(0f,0f,0f);
		m_TitleButtonObj.transform.localRotation=Quaternion.identity;

		GameObject.FindWithTag("RoomController").SendMessage("UnDispFloor");

		m_ClearAnimeObj=Instantiate(Resources.Load("Original/ClearAnimeObj")) as GameObject;
		m_ClearAnimeObj.transform.localPosition=new Vector3(0f,0f,0f);
		m_ClearAnimeObj.transform.localRotation=Quaternion.identity;

	}

	private void UnDispGamePlay(){
		m_GameObj.SetActive(false);
	}

	/// <summary>
	/// DispHintUI and UnDispHintUI are a pair: the game root and the panel wall screen are hidden
	/// and restored together.
	/// </summary>
	private void DispHintUI(){
		m_GameObj.SetActive(false);

		GameObject.FindWithTag("PanelWall").SendMessage("UnDispScreen");
	}

	private void UnDispHintUI(){
		m_GameObj.SetActive(true);

		GameObject.FindWithTag("PanelWall").SendMessage("DispScreen");
	}

	private void DispMenuButton(){
		m_MenuButtonGroupObj.SetActive(true);
	}

	private void UnDispMenuButton(){
		m_MenuButtonGroupObj.SetActive(false);
	}

	/// <summary>
	/// Reverses UnDispMenuButtonForZoomBoard. Only grandchildren of the panel wall canvas are
	/// visited, so a UnitShikake-tagged object nested deeper, or placed directly under the canvas,
	/// is not toggled.
	/// </summary>
	private void DispMenuButtonForZoomBoard(){
		m_GameButtonGroupObj.SetActive(true);

		foreach (Transform n in m_PanelWallCanvasObj.gameObject.transform) {
			GameObject child=n.gameObject;

			foreach (Transform ch in child.gameObject.transform) {
				if(ch.tag=="UnitShikake"){
					ch.gameObject.SetActive(true);
				}
			}
		}

		// The zoom-board path never hides the menu group, so this restores it only if something
		// else, such as UnDispMenuButton, switched it off.
		if(!m_MenuButtonGroupObj.activeSelf){
			m_MenuButtonGroupObj.SetActive(true);
		}
	}

	private void UnDispMenuButtonForZoomBoard(){
		m_GameButtonGroupObj.SetActive(false);

		foreach (Transform n in m_PanelWallCanvasObj.gameObject.transform) {
			GameObject child=n.gameObject;

			foreach (Transform ch in child.gameObject.transform) {
				if(ch.tag=="UnitShikake"){
					ch.gameObject.SetActive(false);
				}
			}
		}
	}

	private void DispLockImage(bool _onDisp){
		m_LockImageObj.SetActive(_onDisp);
		if(_onDisp){
			m_LockImageObj.SendMessage("LockKey");
		}
	}

	private void UnlockLockImage(){
		if(!m_LockImageObj.activeSelf){
			m_LockImageObj.SetActive(true);
		}
		m_LockImageObj.SendMessage("UnlockKey");
	}

	private void SetActiveItemSlotForAnime(bool _active){
		GameObject.FindWithTag("ItemController").SendMessage("SetActiveItemCamera",_active);

		m_ItemObj.SetActive(_active);
	}

	private void StartTimeLine(){
		// StartTimeLine hides the game buttons and sets the lock flag. EndTimeLine reverses both
		// and also restores the menu group.
		m_GameButtonGroupObj.SetActive(false);

		ApplicationController.onTimeLineLock=true;
	}

	private void EndTimeLine(){
		m_GameButtonGroupObj.SetActive(true);

		ApplicationController.onTimeLineLock=false;
		if(!m_MenuButtonGroupObj.activeSelf){
			m_MenuButtonGroupObj.SetActive(true);
		}
	}


	//Board
	private void DispMenuBoard(){
		UnDispMagicButton();

		// Each board follows this pattern. SetParent with false keeps the prefab's local values
		// instead of preserving its world position, and a zero localPosition centres it on the
		// parent.
		var canBod=Instantiate(m_MenuBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void UnDispMagicButton(){
		GameObject.FindWithTag("MagicButton").SendMessage("UnDispButton");
	}

	private void DispHowToPlayBoard(){
		var canBod=Instantiate(m_HowToPlayBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispLanguageBoard(){

		var canBod=Instantiate(m_LanguageBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispSoundBoard(){
		UnDispMagicButton();

		var canBod=Instantiate(m_SoundBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispZoomItemBoard(ZoomItemInfo _info){
		// At most one zoom board is kept: any existing one is removed first.
		CheckDeleteZoomBoard();

		var itemBod=Instantiate(m_ZoomItemBoardPrefab);
		itemBod.transform.SetParent(itemCanvasParent,false);
		itemBod.transform.localPosition=new Vector3(0f,0f,0f);

		itemBod.SendMessage("DispItem",_info);
	}

	private void CheckDeleteZoomBoard(){
		UnDispMagicButton();

		// The break means only the first item in the ZOOM_ITEM state is reverted and saved.
		// Example: states GET, ZOOM, ZOOM revert index 1 only. With no ZoomItemBoard present,
		// nothing changes even if an item is still ZOOM_ITEM.
		var zoomBod=GameObject.FindWithTag("ZoomItemBoard");
		if(zoomBod!=null){
			for (int i=0; i<ApplicationController.itemInfo.Length; i++) {
				if(ApplicationController.itemInfo[i]==Const.ItemInfo.ZOOM_ITEM){
					ApplicationController.itemInfo[i]=Const.ItemInfo.GET_ITEM;
					ApplicationController.SaveItemInfoProc();
					
					GameObject.FindWithTag("ItemController").SendMessage("ClearFrameImageItem",i);
					break;
				}
			}

			// Destroy takes effect at the end of the frame, so the old board still exists while
			// the new one is instantiated in the same call.
			Destroy(zoomBod);
		}
	}

	private void DispZoomMemoBoard(){
		CheckDeleteZoomBoard();

		var memoBod=Instantiate(m_ZoomMemoBoardPrefab);
		memoBod.transform.SetParent(itemCanvasParent,false);
		memoBod.transform.localPosition=new Vector3(0f,0f,0f);

	}

	private void DispZoomBookBoard(){
		CheckDeleteZoomBoard();
		
		var bookBod=Instantiate(m_ZoomBookBoardPrefab);
		bookBod.transform.SetParent(itemCanvasParent,false);
		bookBod.transform.localPosition=new Vector3(0f,0f,0f);
		
	}

	private void DispWatchAdsBoard(){
		var canBod=Instantiate(m_WatchAdsBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispWatchAdsAnswerBoard(){
		var canBod=Instantiate(m_WatchAdsAnswerBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispNewGameKakuninBoard(){
		var canBod=Instantiate(m_NewGameKakuninBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispHintBoard(){
		var boardObj=GameObject.FindWithTag("HintBoard");
		// A second hint board is never stacked. The magic button is hidden only when a board is
		// actually created.
		if(boardObj!=null){
			return;
		}

		UnDispMagicButton();

		var canBod=Instantiate(m_HintBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispAnswerBoard(){
		var boardObj=GameObject.FindWithTag("AnswerBoard");
		if(boardObj!=null){
			return;
		}

		// An open hint board is asked to close itself before the answer board is added.
		var hintObj=GameObject.FindWithTag("HintBoard");
		if(hintObj!=null){
			hintObj.SendMessage("CloseProc");
		}

		var canBod=Instantiate(m_AnswerBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispErrorAdsBoard(){
		var canBod=Instantiate(m_ErrorAdsBoardPrefab);
		canBod.transform.SetParent(canvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	//End Board

	private void DispDebugTitle(){
		Resources.UnloadUnusedAssets();
		SetDebugTitle();
	}

	private void SetDebugTitle(){
		DispTitle();
		
		GameObject.FindWithTag("ApplicationController").SendMessage("SetActiveDebugObj",false);

		//Titleのタッチを無くて表示切替のDoAlphaエラーを防ぐ
		m_TitleUIObj.SetActive(true);
		// These four buttons stay hidden for 5 s, then DispDelayTitleUI restores them along with
		// the debug object.
		m_TitleUIObj.transform.Find("TitleButtonObj").gameObject.SetActive(false);
		m_TitleUIObj.transform.Find("TitleMenuButtonObj").gameObject.SetActive(false);
		m_TitleUIObj.transform.Find("MyAdsBannerButton").gameObject.SetActive(false);
		m_TitleUIObj.transform.Find("BrarodexBannerButton").gameObject.SetActive(false);

		StartCoroutine(DispDelayTitleUI());
	}
	

	private IEnumerator DispDelayTitleUI() {
		yield return new WaitForSeconds(5.0f);

		m_TitleUIObj.transform.Find("TitleButtonObj").gameObject.SetActive(true);
		m_TitleUIObj.transform.Find("TitleMenuButtonObj").gameObject.SetActive(true);
		m_TitleUIObj.transform.Find("MyAdsBannerButton").gameObject.SetActive(true);
		m_TitleUIObj.transform.Find("BrarodexBannerButton").gameObject.SetActive(true);

		GameObject.FindWithTag("ApplicationController").gameObject.SendMessage("SetActiveDebugObj",true);
	}

	private void DispDebugShare(){
		SetDebugTitle();
	}

	/// <summary>
	/// Hides the debug object for 5 s without changing the screen.
	/// </summary>
	private void DispDebugScreenShot(){
		GameObject.FindWithTag("ApplicationController").SendMessage("SetActiveDebugObj",false);

		StartCoroutine(DispDelayUI());
	}

	private IEnumerator DispDelayUI() {
		yield return new WaitForSeconds(5.0f);

		GameObject.FindWithTag("ApplicationController").gameObject.SendMessage("SetActiveDebugObj",true);
	}


	private void SetFloorGuideText(string _guide){
		m_FloorGuideText.text=_guide;
	}


	//各Board
	private void DispZoomMagicWandBoard(){
		// Unlike most zoom boards, this one neither hides the magic button nor goes on
		// itemCanvasParent.
		var rodBod=Instantiate(m_ZoomMagicWandBoardPrefab);
		rodBod.transform.SetParent(canvasParent,false);
		rodBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

	private void DispZoomBookOfFireBoard(){
		UnDispMagicButton();
		
		var fireBod=Instantiate(m_ZoomBookOfFireBoardPrefab);
		fireBod.transform.SetParent(itemCanvasParent,false);
		fireBod.transform.localPosition=new Vector3(0f,0f,0f);	
	}

	private void DispZoomBookOfTeleportBoard(){
		UnDispMagicButton();
		
		var telBod=Instantiate(m_ZoomBookOfTeleportBoardPrefab);
		telBod.transform.SetParent(itemCanvasParent,false);
		telBod.transform.localPosition=new Vector3(0f,0f,0f);	
	}

	private void DispShikakeBookOfTimeBoard(){
		UnDispMagicButton();
		
		var timeBod=Instantiate(m_ShikakeBookOfTimeBoardPrefab);
		timeBod.transform.SetParent(itemCanvasParent,false);
		timeBod.transform.localPosition=new Vector3(0f,0f,0f);	
	}

	private void DispTimeStopBoard(){
		var stopBod=Instantiate(m_TimeStopBoardPrefab);
		stopBod.transform.SetParent(itemCanvasParent,false);
		stopBod.transform.localPosition=new Vector3(0f,0f,0f);	
	}

	private void DispShikakeBookOfRepairBoard(){
		UnDispMagicButton();
		
		var reBod=Instantiate(m_ShikakeBookOfRepairBoardPrefab);
		reBod.transform.SetParent(itemCanvasParent,false);
		reBod.transform.localPosition=new Vector3(0f,0f,0f);	
	}

	private void DispShikakeHashiruTansuBoard(){
		// The message is forwarded only when the ZoomItemBoard-tagged object's name contains
		// TimeStopBoard; otherwise nothing happens. Contains also matches the (Clone) suffix Unity
		// adds to instantiated names.
		var boardObj=GameObject.FindWithTag("ZoomItemBoard");
		if(boardObj!=null){
			if(boardObj.name.Contains("TimeStopBoard")){
				boardObj.SendMessage("DispShikakeHashiruTansuBoard");
			}
		}
	}

	private void DispMoveFloorBoard(){
		var canBod=Instantiate(m_MoveFloorBoardPrefab);
		canBod.transform.SetParent(itemCanvasParent,false);
		canBod.transform.localPosition=new Vector3(0f,0f,0f);
	}

}
