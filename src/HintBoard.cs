/*
 * Hosts a hint session. Start sets hint mode, swaps in the hint UI and records the camera and the
 * three dark overlays, then picks a hint number from the event flags and instantiates the matching
 * prefab as its child. The hint pages call back through SendMessage, into SetFloorGuideText on
 * each page and into CloseProc on close. CloseProc undoes what Start changed, asks the hint object
 * to restore its own changes, and destroys the board together with the hint under it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintBoard : MonoBehaviour {

	private int					m_HintNo;
	private Vector3				m_CameraPos;
	private Vector3				m_CameraRotate;
	private float				m_CameraFOV;
	private GameObject			m_HintObj;
	/// <summary>
	/// Event numbers the automatic choice passes over; an empty array skips none.
	/// </summary>
	public int[]				m_SkipNo = new int[0];
	private GameObject			m_BoenkyoCircleImageObj;
	private bool				m_BoenkyoCircleImageStatus;
	private Text				m_FloorGuideText;

	private bool				m_DarkImageActiceSelf;
	private bool				m_DarkSpotImageActiceSelf;
	private bool				m_DarkSpotImage2ActiceSelf;

	/// <summary>
	/// Awake関数
	/// </summary>
	void Awake () {
		// Found in Awake so the text is ready before any hint page calls SetFloorGuideText.
		m_FloorGuideText = gameObject.transform.Find( "FloorGuide/Text" ).GetComponent<Text>();	// フロア表示ガイド
	}

	/// <summary>
	/// Start関数
	/// </summary>
	void Start() {
		ApplicationController.onHint = true;
		GameObject.FindWithTag( "UIController" ).SendMessage( "DispHintUI" );
		GameObject.FindWithTag( "ItemController" ).SendMessage( "SetActiveItemSlot", false );

		//　変更前のカメラの設定を取得
		m_CameraPos = Camera.main.transform.localPosition;
		m_CameraRotate = Camera.main.transform.localRotation.eulerAngles;
		m_CameraFOV = Camera.main.fieldOfView;

		//　ツマミバックアップ
		m_DarkImageActiceSelf = GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkImage" ).gameObject.activeSelf;
		m_DarkSpotImageActiceSelf = GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkSpotImage" ).gameObject.activeSelf;
		m_DarkSpotImage2ActiceSelf = GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkSpotImage2" ).gameObject.activeSelf;

		// 解けていないヒント情報を取得する
		m_HintNo = 0;
		// If event 0 is already ON the number stays 0; otherwise the first OFF event from 1 upward
		// that is not skipped wins. Example: flags OFF, ON, OFF, OFF with m_SkipNo {2} give 3. If
		// none qualifies it stays 0.
		if( ApplicationController.eventInfo[0] == Const.EventInfo.OFF ){
			for( int i = 1; i < ApplicationController.eventInfo.Length; ++i ){
				if( ApplicationController.eventInfo[i] == Const.EventInfo.OFF && SkipCheck( i ) == false ){
					m_HintNo = i;
					break;
				}
			}
		}

		// The overrides run after the search, so they replace its result.
		ReplaceHintNo();

		Debug.Log( "*** HintNo = " + m_HintNo );
		ApplicationController.hintNo = m_HintNo;
		string _loadPath = "Hint/Hint" + m_HintNo;
		// The path is built from the number, for example Hint/Hint32 for hint 32; a missing
		// resource makes Instantiate fail.
		m_HintObj = Instantiate( Resources.Load( _loadPath ) ) as GameObject;
		// worldPositionStays false keeps the prefab's local layout under the board, and its
		// position is then zeroed.
		m_HintObj.transform.SetParent( this.gameObject.transform, false );
		m_HintObj.transform.localPosition = new Vector3( 0f, 0f, 0f );
	}

	/// <summary>
	/// スキップIDチェック
	/// </summary>
	private bool SkipCheck( int _checkNo){
		// Linear search that stops at the first match.
		bool skipCheck = false;
		for( int i = 0; i < m_SkipNo.Length; ++i ){
			if( _checkNo == m_SkipNo[i] ){
				skipCheck = true;
				break;
			}
		}
		return skipCheck;
	}

	/// <summary>
	/// ヒント情報差し替え
	/// </summary>
	private void ReplaceHintNo(){
		// 日誌入手
		if( ApplicationController.eventInfo[6] == Const.EventInfo.ON &&  ApplicationController.eventInfo[32] == Const.EventInfo.OFF ) {
			// Each check stands alone and later ones win: with 6 ON, 32 OFF, 99 ON and 100 OFF the
			// result is 100, not 32.
			m_HintNo = 32;
		}

		// 番号付きロープ入手
		if( ApplicationController.eventInfo[39] == Const.EventInfo.ON &&  ApplicationController.eventInfo[97] == Const.EventInfo.OFF ) {
			m_HintNo = 97;
		}
		// 監視室で番号記入
		if( ApplicationController.eventInfo[97] == Const.EventInfo.ON &&  ApplicationController.eventInfo[99] == Const.EventInfo.OFF ) {
			m_HintNo = 99;
		}
		// 監視室でライトボタン押す
		if( ApplicationController.eventInfo[99] == Const.EventInfo.ON &&  ApplicationController.eventInfo[100] == Const.EventInfo.OFF ) {
			m_HintNo = 100;
		}

	}

	/// <summary>
	/// ヒント案内で各ページから戻った時の共通処理
	/// </summary>
	private void CloseProc(){
		//　表示してるオーバービューを消去
		GameObject.FindWithTag( "ItemController" ).SendMessage( "DeleteZoomItem" );
		// Reached by SendMessage from the hint's close button; RestoreGameObject is sent while the
		// hint object still exists, before the Destroy at the end, and the floor returns to
		// ApplicationController.floor because hint pages may have moved it.
		GameObject.FindWithTag( "ItemController" ).SendMessage( "DispZoomItemBGForHint", false );
		//　各ヒントで設定変更されたゲームオブジェクトの設定を元に戻す
		m_HintObj.SendMessage( "RestoreGameObject" );
		//　UIコントローラを表示
		GameObject.FindWithTag( "UIController" ).SendMessage( "UnDispHintUI" );
		//　アイテムスロットを表示
		GameObject.FindWithTag( "ItemController" ).SendMessage( "SetActiveItemSlot", true );

		//　部屋内のフロア状態を元に戻す
		GameObject.FindWithTag( "RoomController" ).SendMessage( "MoveFloorFromHint", ApplicationController.floor);

		//　カメラの状態を元に戻す
		Camera.main.transform.localPosition = m_CameraPos;
		Camera.main.transform.localRotation = Quaternion.Euler( m_CameraRotate );
		Camera.main.fieldOfView = m_CameraFOV;

		//　ツマミを元に戻す
		GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkImage" ).gameObject.SetActive(  m_DarkImageActiceSelf );
		GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkSpotImage" ).gameObject.SetActive(  m_DarkSpotImageActiceSelf );
		GameObject.FindWithTag( "ItemController" ).transform.Find( "ItemBGCanvas/DarkSpotImage2" ).gameObject.SetActive(  m_DarkSpotImage2ActiceSelf );

		//　ヒントで停止した時間を再始動の設定
		ApplicationController.onHint = false;

		//　このScriptが入ったGameobjectを破棄
		Destroy( this.gameObject );		
	}

	/// <summary>
	/// ヒント画像表示時、フロア表示を切り替える
	/// </summary>
	private void SetFloorGuideText( int _floorNo){
		// Turns a floor constant from HintBase.SetDispFloor into its label; an unmatched value
		// leaves the text unchanged.
		if( _floorNo == Const.Floor.FLOOR_OKUJO ){
			m_FloorGuideText.text = "RF";
		}else if( _floorNo == Const.Floor.FLOOR_5F ){
			m_FloorGuideText.text = "5F";
		}else if( _floorNo == Const.Floor.FLOOR_4F ){
			m_FloorGuideText.text = "4F";
		}else if( _floorNo == Const.Floor.FLOOR_3F ){
			m_FloorGuideText.text = "3F";
		}else if( _floorNo == Const.Floor.FLOOR_2F ){
			m_FloorGuideText.text = "2F";
		}else if( _floorNo == Const.Floor.FLOOR_1F ){
			m_FloorGuideText.text = "1F";
		}
	}
}
