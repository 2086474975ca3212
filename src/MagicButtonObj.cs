/*
 * Controls the wand icon that opens and closes a fan of four magic buttons. OnMagicButton, when no
 * lock applies, either retracts the fan through ShunoProc, or first clears any zoomed item board
 * and then expands it through TenkaiProc. Both run DOTween sequences and hold the static m_OnMove
 * flag, which IdoMagicButton also reads, until the first tween completes. Update pulses the wand
 * icon's scale while a tutorial mode is active; TutorialFire, TutorialRepair and their End
 * counterparts switch those modes by message. Closing hides every button at a stacked position and
 * clears ApplicationController.selectMagic.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 魔法ボタン制御
/// </summary>
public class MagicButtonObj : MonoBehaviour {
	
	/// <summary>
	/// Static and read by IdoMagicButton too; true from the start of TenkaiProc or ShunoProc until
	/// the fire button's tween completes, and reset on each enable.
	/// </summary>
	public static bool		m_OnMove = false;				// 動作中か

	private GameObject		m_MagicButtonIconImageObj;	// アイコン画像のオブジェクト
	public GameObject		m_FireMagicButtonObj;		// 炎の魔法ボタンのオブジェクト
	public GameObject		m_TokiMagicButtonObj;		// 時の魔法ボタンのオブジェクト
	public GameObject		m_ShuriMagicButtonObj;		// 修理の魔法ボタンのオブジェクト
	public GameObject		m_IdoMagicButtonObj;		// 移動の魔法ボタンのオブジェクト
	private Renderer		m_MagicButtonIconImage;		// アイコン画像のスプライト
	public Texture			m_MagicIconSprite;			// アイコン画像のスプライト
	public Texture			m_MagicIconGreySprite;		// アイコン画像のスプライト
	private bool			m_OnTenkai;					// 展開状態か
	private bool			m_OnTutorialFire;			// 炎のチュートリアルか
	private bool			m_OnTutorialRepair;			// 修理のチュートリアルか
	/// <summary>
	/// Pulse switch for Update; m_OnScaleUpMagicButton picks the grow or shrink half and m_Timer is
	/// that half's 0 to 1 progress.
	/// </summary>
	private bool			m_OnBonBonMagicButton;		// 魔法ボタンが脈動するか
	private bool			m_OnScaleUpMagicButton;		// 魔法ボタンを拡大か
	private float			m_Timer;					// 時間


	/// <summary>
	/// 起動時処理
	/// </summary>
	void OnEnable () {
		m_OnTenkai				= false;
		m_OnMove				= false;
		m_OnTutorialFire		= false;
		m_OnBonBonMagicButton	= false;
		m_OnTutorialRepair		= false;

		// The wand icon lives under the ItemController's item camera, not under this object, and
		// is found by path on each enable.
		m_MagicButtonIconImageObj = GameObject.FindWithTag( "ItemController" ).gameObject.transform.Find( "ItemCamera/GrpItemSlot/item_wandImage" ).gameObject;
		m_MagicButtonIconImage = m_MagicButtonIconImageObj.GetComponent<MeshRenderer>();

		// The grey texture stays until the wandHikaru event is ON; SetMagicButtonSprite swaps in
		// the colour one, and OnMagicButton ignores presses while the event is OFF.
		if( ApplicationController.eventInfo[ Const.EVENT_INFO.wandHikaru ] == Const.EventInfo.OFF ){
			m_MagicButtonIconImage.material.mainTexture = m_MagicIconGreySprite;
		}else{
			m_MagicButtonIconImage.material.mainTexture = m_MagicIconSprite;
		}

		// On the onAspect919 layout, the MagicButton child is moved to a fixed position.
		if( ApplicationController.onAspect919 == true ){
			transform.Find( "MagicButton" ).localPosition = new Vector3( 260.0f, -426.8f, 0.0f );
		}

		// 魔法ボタン群を非表示にする
		UnDispButton();
	}

	/// <summary>
	/// フレーム毎処理
	/// </summary>
	void Update () {
		if( m_OnBonBonMagicButton == true ){
			if( m_OnScaleUpMagicButton ){
				// The grow half runs at double speed, scaling from 1 to 1.5 in 0.5 s; the shrink
				// half runs at triple speed, back to 1 in about 0.33 s. One pulse takes about 0.83
				// s. Example: m_Timer 0.4 in the grow half gives scale 1.2.
				m_Timer += Time.deltaTime * 2.0f;

				if( m_Timer < 1.0f ){
					m_MagicButtonIconImageObj.transform.localScale = Vector3.Lerp( new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 1.5f, 1.5f, 1.5f ), m_Timer );
				}else{
					// Crossing 1 resets the timer and flips direction without applying the end
					// scale, so that frame keeps the previous scale.
					m_Timer = 0.0f;
					m_OnScaleUpMagicButton = false;
				}
			}else{
				m_Timer += Time.deltaTime * 3.0f;

				if( m_Timer < 1.0f ){
					m_MagicButtonIconImageObj.transform.localScale = Vector3.Lerp( new Vector3( 1.5f, 1.5f, 1.5f ), new Vector3( 1.0f, 1.0f, 1.0f ), m_Timer );
				}else{
					m_Timer = 0.0f;
					m_OnScaleUpMagicButton = true;
				}
			}

			// Each tutorial pulse stops by itself once nowScreenNo leaves the listed screen; this
			// restores scale 1 and drops that tutorial mode.
			if( ( m_OnTutorialFire ) && ( ApplicationController.nowScreenNo != 201 ) ){		// 炎の魔法を使う台座のシーンからでない場合
				m_OnBonBonMagicButton = false;
				m_MagicButtonIconImageObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
				m_OnTutorialFire = false;
			}
			
			if( ( m_OnTutorialRepair ) && ( ApplicationController.nowScreenNo != 546 ) ){	// 修理のチュートリアルでない場合
				m_OnBonBonMagicButton = false;
				m_MagicButtonIconImageObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
				m_OnTutorialRepair = false;
			}
		}
	}

	/// <summary>
	/// ボタンのスプライトを魔法ボタンスプライトに変更する処理
	/// </summary>
	void SetMagicButtonSprite () {
		m_MagicButtonIconImage.material.mainTexture = m_MagicIconSprite;
	}

	/// <summary>
	/// 魔法ボタンを非表示にする
	/// </summary>
	void UnDispButton () {
		// 魔法習得前の状態に戻す
		InitSelectMagic();

		// 魔法ボタンの位置初期化
		m_FireMagicButtonObj.transform.localPosition	= new Vector3( 260.0f, -156.0f, 0.0f );
		m_TokiMagicButtonObj.transform.localPosition	= new Vector3( 260.0f, -156.0f, 0.0f );
		m_ShuriMagicButtonObj.transform.localPosition	= new Vector3( 260.0f, -156.0f, 0.0f );
		m_IdoMagicButtonObj.transform.localPosition		= new Vector3( 260.0f, -156.0f, 0.0f );

		// 魔法ボタンを非表示にする
		m_FireMagicButtonObj.SetActive( false );
		// While hidden, all four buttons sit stacked at y -156, the same y TenkaiProc tweens the
		// fire button to. So the fire button stays put and the others rise from it.
		m_TokiMagicButtonObj.SetActive( false );
		m_ShuriMagicButtonObj.SetActive( false );
		m_IdoMagicButtonObj.SetActive( false );

		// 展開解除状態にする
		m_OnTenkai = false;
	}

	/// <summary>
	/// 選択魔法情報の初期化
	/// </summary>
	void InitSelectMagic () {
		// Clears every selected-magic flag; any MoveFloorBoard watching selectMagic[IDO] destroys
		// itself on its next Update as a result.
		for( int i = 0; i < ApplicationController.selectMagic.Length; i++ ){
			ApplicationController.selectMagic[ i ] = false;
		}
	}

	/// <summary>
	/// ボタン押下イベント
	/// </summary>
	public void OnMagicButton () {
		// Presses are dropped while a fan tween runs, while the move or timeline lock is set, and
		// until the wandHikaru event is ON.
		if( m_OnMove == true ){
			return;
		}

		if( ApplicationController.onMoveLock == true ){
			return;
		}

		if( ApplicationController.onTimeLineLock == true ){
			return;
		}

		if( ApplicationController.eventInfo[ Const.EVENT_INFO.wandHikaru ] == Const.EventInfo.OFF ){
			return;
		}

		// Any accepted press stops a tutorial pulse and restores scale 1; ShunoProc restarts the
		// pulse after closing if a tutorial mode is still on.
		if( m_OnBonBonMagicButton == true ){
			m_OnBonBonMagicButton = false;
			m_MagicButtonIconImageObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}

		// システムボタンタップ音を再生する
		GameObject iAudioMixerController = GameObject.FindWithTag( "AudioMixerController" );
		iAudioMixerController.SendMessage( "PlaySystemButtonTapSound" );

		if( m_OnTenkai ){
			ShunoProc();
		}else{
			// ゼンマイボード出現中は解除する
			GameObject iZoomItemBoardObj = GameObject.FindWithTag( "ZoomItemBoard" );
			// Before expanding, an open ZoomItemBoard is dismissed. The first itemInfo slot marked
			// ZOOM_ITEM goes back to GET_ITEM and is saved, its frame image is cleared, the board
			// is destroyed and the menu button is shown again.
			if( iZoomItemBoardObj != null ){
				GameObject iItemControllerObj = GameObject.FindWithTag( "ItemController" );
				iItemControllerObj.SendMessage( "DeleteZoomItemProc" );

				for( int i = 0; i < ApplicationController.itemInfo.Length; i++ ){
					if( ApplicationController.itemInfo[ i ] == Const.ItemInfo.ZOOM_ITEM ){
						ApplicationController.itemInfo[ i ] = Const.ItemInfo.GET_ITEM;
						ApplicationController.SaveItemInfoProc();
						iItemControllerObj.SendMessage( "ClearFrameImageItem", i );
						break;
					}
				}

				Destroy( iZoomItemBoardObj );

				// Menuボタンを出現させる
				GameObject iUIController = GameObject.FindWithTag( "UIController" );
				iUIController.SendMessage( "DispMenuButtonForZoomBoard" );
			}

			TenkaiProc();
		}
	}

	/// <summary>
	/// 収納アニメーションの処理
	/// </summary>
	void ShunoProc () {
		if( m_OnTenkai == false ){
			return;
		}

		// 表示ボタンが押下出来ないようにする
		m_OnMove = true;

		// チュートリアルに合わせて展開中のアイコンのキラキラさせない設定を追記
		m_FireMagicButtonObj.SendMessage( "ShunoMagicIcon" );
		m_IdoMagicButtonObj.SendMessage( "ShunoMagicIcon" );
		m_ShuriMagicButtonObj.SendMessage( "ShunoMagicIcon" );

		// After the fire, ido and shuri buttons are sent ShunoMagicIcon, all four slide to y -156
		// together over 0.3 s. The completion callback sits on the fire tween, so it runs as the
		// sequence ends.
		Sequence sequence = DOTween.Sequence ();
		sequence.Append ( m_FireMagicButtonObj.transform.DOLocalMoveY ( -156, 0.3f, false )
			.OnComplete (() =>
		             {
				UnDispButton();
				m_OnMove = false;

				// UnDispButton runs only after the buttons have slid home; a tutorial mode still
				// on then restarts the pulse from its grow half.
				if( ( m_OnTutorialFire == true ) || ( m_OnTutorialRepair == true ) ){
					m_OnScaleUpMagicButton = true;
					m_Timer = 0.0f;
					m_OnBonBonMagicButton = true;
				}
			}));
		sequence.Join ( m_TokiMagicButtonObj.transform.DOLocalMoveY ( -156, 0.3f, false ) );
		sequence.Join ( m_ShuriMagicButtonObj.transform.DOLocalMoveY ( -156, 0.3f, false ) );
		sequence.Join ( m_IdoMagicButtonObj.transform.DOLocalMoveY ( -156, 0.3f, false ) );
	}

	/// <summary>
	/// 展開アニメーションの処理
	/// </summary>
	void TenkaiProc () {
		// 表示ボタンが押下出来ないようにする
		m_OnMove = true;

		// 魔法ボタンを表示する
		m_FireMagicButtonObj.SetActive( true );
		m_TokiMagicButtonObj.SetActive( true );
		m_ShuriMagicButtonObj.SetActive( true );
		m_IdoMagicButtonObj.SetActive( true );

		Sequence sequence = DOTween.Sequence ();
		// Fire already sits at -156, so its tween only times the 0.3 s step, while the others rise
		// to -56, 44 and 144, 100 apart. m_OnTenkai turns true and SetTutorialProc runs only when
		// it completes.
		sequence.Append ( m_FireMagicButtonObj.transform.DOLocalMoveY ( -156, 0.3f, false )
			.OnComplete (() =>
		             {
				m_OnMove = false;
				m_OnTenkai = true;

				// チュートリアル中ならば、対応する魔法ボタンがキラキラするような設定を追記
				SetTutorialProc();
			}));

		sequence.Join ( m_TokiMagicButtonObj.transform.DOLocalMoveY ( -56, 0.3f, false ) );
		sequence.Join ( m_ShuriMagicButtonObj.transform.DOLocalMoveY ( 44, 0.3f, false ) );
		sequence.Join ( m_IdoMagicButtonObj.transform.DOLocalMoveY ( 144, 0.3f, false ) );
	}

	/// <summary>
	/// チュートリアル処理
	/// </summary>
	void SetTutorialProc () {
		// Highlighting the target button is left to its TutorialProc handler, called once the fan
		// is fully open and the buttons are active.
		if( m_OnTutorialFire == true ){
			m_FireMagicButtonObj.SendMessage( "TutorialProc" );
		}

		if( m_OnTutorialRepair == true ){
			m_ShuriMagicButtonObj.SendMessage( "TutorialProc" );
		}
	}

	/// <summary>
	/// メニューのボタンが押下されたので展開を解除する処理
	/// </summary>
	void ShunoMagicButton () {
		// Entry point for the menu-button message; ShunoProc's m_OnTenkai guard makes it a no-op
		// when the fan is already closed.
		ShunoProc();
	}

	/// <summary>
	/// 炎の魔法チュートリアル処理
	/// </summary>
	void TutorialFire () {
		// Starts the pulse from the grow half at timer 0; Update ends it when the screen changes,
		// and an accepted press pauses it.
		m_OnTutorialFire = true;
		m_Timer = 0.0f;
		m_OnScaleUpMagicButton = true;
		m_OnBonBonMagicButton = true;
	}

	/// <summary>
	/// 炎の魔法のチュートリアルを終了
	/// </summary>
	void EndTutorialFire () {
		// Only clears the mode flag; a pulse already running continues until the next accepted
		// press, which stops it without a restart.
		m_OnTutorialFire = false;
	}

	/// <summary>
	/// 修理の魔法チュートリアル処理
	/// </summary>
	void TutorialRepair(){
		m_OnTutorialRepair = true;
		m_Timer = 0.0f;
		m_OnScaleUpMagicButton = true;
		m_OnBonBonMagicButton = true;
	}

	/// <summary>
	/// 修理の魔法のチュートリアルを終了
	/// </summary>
	void EndTutorialRepair () {
		// Mirrors EndTutorialFire for the repair mode.
		m_OnTutorialRepair = false;
	}
}
