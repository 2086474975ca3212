/*
 * Floor-select panel opened for the move magic. Awake caches its children by path. Start locks
 * item buttons, hides the menu button, shows floor buttons according to event flags and lines up
 * the player marker with the current floor's button. Pressing any floor other than the current one
 * starts MoveFloor, which hides the board and spawns a pooled light effect at the current floor's
 * height. It then plays a sound, waits two seconds, asks RoomController to change floor and
 * destroys the panel. The panel also destroys itself whenever selectMagic[IDO] goes false, and
 * OnDestroy undoes Start's lock and menu hiding.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// 移動の魔法ＵＩ
/// </summary>
public class MoveFloorBoard : MonoBehaviour {
	
	private GameObject	m_BoardObj;				// ボードのオブジェクト
	private GameObject	m_RFButtonObj;			// ＲＦボタンのオブジェクト
	private GameObject	m_5FButtonObj;			// 5Fボタンのオブジェクト
	private GameObject	m_4FButtonObj;			// 4Fボタンのオブジェクト
	private GameObject	m_3FButtonObj;			// 3Fボタンのオブジェクト
	private GameObject	m_2FButtonObj;			// 2Fボタンのオブジェクト
	private GameObject	m_1FButtonObj;			// 1Fボタンのオブジェクト
	private GameObject	m_PlayerImageObj;		// プレイヤーの位置を示す画像のオブジェクト
	private GameObject	m_CloseImageObj;		// ×マークの画像のオブジェクト
	/// <summary>
	/// Set only by OnCloseButton, to block a second close while its punch tween plays.
	/// </summary>
	private bool		m_OnButton;				// ボタンを押下したか


	/// <summary>
	/// 外部から参照出来るようにフィールドへのポインタをキャッシュする処理
	/// </summary>
	void Awake () {
		// ボードのオブジェクトのポインタを取得
		m_BoardObj = gameObject.transform.Find( "BoardObj" ).gameObject;
		// The board starts shown whatever the prefab state; MoveFloor is the only place that hides
		// it.
		m_BoardObj.SetActive( true );

		// ＲＦボタンのオブジェクトのポインタを取得
		m_RFButtonObj = gameObject.transform.Find( "BoardObj/RFButton" ).gameObject;

		// 5Fボタンのオブジェクトのポインタを取得
		m_5FButtonObj = gameObject.transform.Find( "BoardObj/5FButton" ).gameObject;

		// 4Fボタンのオブジェクトのポインタを取得
		m_4FButtonObj = gameObject.transform.Find( "BoardObj/4FButton" ).gameObject;

		// 3Fボタンのオブジェクトのポインタを取得
		m_3FButtonObj = gameObject.transform.Find( "BoardObj/3FButton" ).gameObject;

		// 2Fボタンのオブジェクトのポインタを取得
		m_2FButtonObj = gameObject.transform.Find( "BoardObj/2FButton" ).gameObject;

		// 1Fボタンのオブジェクトのポインタを取得
		m_1FButtonObj = gameObject.transform.Find( "BoardObj/1FButton" ).gameObject;

		// プレイヤーの位置を示す画像のオブジェクトのポインタを取得
		m_PlayerImageObj = gameObject.transform.Find( "BoardObj/PlayerImage" ).gameObject;

		// ×マークの画像のオブジェクトのポインタを取得
		m_CloseImageObj = gameObject.transform.Find( "BoardObj/CloseButton/CloseImage" ).gameObject;
	}

	/// <summary>
	/// 起動時処理
	/// </summary>
	void Start () {
		// Item buttons stay locked for as long as this panel exists.
		ApplicationController.onItemButtonLock = true;

		// Menuボタンを非表示にする
		GameObject iUIController = GameObject.FindWithTag( "UIController" );
		iUIController.SendMessage( "UnDispMenuButtonForZoomBoard" );

		// RF, 5F and 4F are always offered; 3F, 2F and 1F each appear only when their event flag
		// is ON, with 1F tied to event slot 75.
		m_RFButtonObj.SetActive( true );
		m_5FButtonObj.SetActive( true );
		m_4FButtonObj.SetActive( true );
		m_3FButtonObj.SetActive( ( ApplicationController.eventInfo[ Const.EventInfo.TOBIRA_UNLOCK ] == Const.EventInfo.ON ) );
		m_2FButtonObj.SetActive( ( ApplicationController.eventInfo[ Const.EventInfo.SAVE_KOUSHI_KURUMI ] == Const.EventInfo.ON ) );
		m_1FButtonObj.SetActive( ( ApplicationController.eventInfo[ 75 ] == Const.EventInfo.ON ) );

		// Only y is copied, so the marker keeps its own x beside the current floor's button; for
		// any other floor value it stays where the prefab placed it.
		if( ApplicationController.floor == Const.Floor.FLOOR_OKUJO ){			// オクジョウにいる時は
			Vector3 pos = m_PlayerImageObj.transform.localPosition;
			pos.y = m_RFButtonObj.transform.localPosition.y;
			m_PlayerImageObj.transform.localPosition = pos;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_5F ){		// ５階にいる時は
			Vector3 pos = m_PlayerImageObj.transform.localPosition;
			pos.y = m_5FButtonObj.transform.localPosition.y;
			m_PlayerImageObj.transform.localPosition = pos;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_4F ){		// ４階にいる時は
			Vector3 pos = m_PlayerImageObj.transform.localPosition;
			pos.y = m_4FButtonObj.transform.localPosition.y;
			m_PlayerImageObj.transform.localPosition = pos;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_3F ){		// ３階にいる時は
			Vector3 pos = m_PlayerImageObj.transform.localPosition;
			pos.y = m_3FButtonObj.transform.localPosition.y;
			m_PlayerImageObj.transform.localPosition = pos;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_2F ){		// ２階にいる時は
			Vector3 pos = m_PlayerImageObj.transform.localPosition;
			pos.y = m_2FButtonObj.transform.localPosition.y;
			m_PlayerImageObj.transform.localPosition = pos;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_1F ){		// １階にいる時は
			Vector3 pos = m_PlayerImageObj.transform.localPosition;
			pos.y = m_1FButtonObj.transform.localPosition.y;
			m_PlayerImageObj.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// フレーム毎処理
	/// </summary>
	void Update () {
		// Any path that clears selectMagic[IDO], such as IdoMagicButton's second press or
		// MagicButtonObj.InitSelectMagic, removes the panel on the next frame.
		if( ApplicationController.selectMagic[ Const.Magic.IDO ] == false ){
			Destroy( gameObject );
		}
	}

	/// <summary>
	/// ＲＦボタンが押下されたので移動させる
	/// </summary>
	public void OnRFButton () {
		// Pressing the current floor's button does nothing; the five other floor handlers below
		// follow the same pattern.
		if( ApplicationController.floor == Const.Floor.FLOOR_OKUJO ){
			// 現在値と同じ場合は移動はしない
			return;
		}

		StartCoroutine( MoveFloor( Const.Floor.FLOOR_OKUJO ) );
	}

	/// <summary>
	/// 指定階へ移動
	/// </summary>
	/// <param name="_floor">階情報</param>
	IEnumerator MoveFloor( int _floor ){
		// ボードを非表示にする
		m_BoardObj.SetActive( false );

		// エフェクトの発生ポジションを決める
		Vector3 iPos = Camera.main.transform.localPosition;
		// The effect height steps 5 units per floor, from 25 on FLOOR_OKUJO down to 0 on 1F; for
		// example, 4F gives 15. X and z come from the main camera, and an unmatched floor keeps
		// the camera's own y.
		if( ApplicationController.floor == Const.Floor.FLOOR_OKUJO ){			// オクジョウにいる時は
			iPos.y = 25.0f;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_5F ){		// ５階にいる時は
			iPos.y = 20.0f;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_4F ){		// ４階にいる時は
			iPos.y = 15.0f;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_3F ){		// ３階にいる時は
			iPos.y = 10.0f;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_2F ){		// ２階にいる時は
			iPos.y = 5.0f;
		}else if( ApplicationController.floor == Const.Floor.FLOOR_1F ){		// １階にいる時は
			iPos.y = 0.0f;
		}

		// 魔法を使用したエフェクトを表示後、階移動を行う
		Transform iEffPrefab = PoolManager.Pools[ "Effect" ].prefabs[ "EFF_CircularLightWall" ];
		// Spawned from the Effect pool with a 90 degree rotation about x, at the height of the
		// floor being left.
		PoolManager.Pools[ "Effect" ].Spawn( iEffPrefab, iPos, Quaternion.Euler( new Vector3( 90.0f, 0.0f, 0.0f ) ) );

		// 階層移動音を再生
		GameObject iAudioMixerController = GameObject.FindWithTag( "AudioMixerController" );
		iAudioMixerController.SendMessage( "PlayTeleportFloorSound" );

		// Two one-second waits in a row, so the floor changes two seconds after the press while
		// the effect and sound play.
		yield return new WaitForSeconds( 1.0f );
		yield return new WaitForSeconds( 1.0f );

		// 階層を設定し、部屋を移動させる
		GameObject iRoomControllerObj = GameObject.FindWithTag( "RoomController" );
		// The target floor goes to RoomController's MoveFloor handler; this file itself never
		// writes ApplicationController.floor.
		iRoomControllerObj.SendMessage( "MoveFloor", _floor );

		// 移動の魔法ＵＩを解除
		Destroy( gameObject );
	}

	/// <summary>
	/// ５Ｆボタンが押下されたので移動させる
	/// </summary>
	public void On5FButton () {
		if( ApplicationController.floor == Const.Floor.FLOOR_5F ){
			// 現在値と同じ場合は移動はしない
			return;
		}

		StartCoroutine( MoveFloor( Const.Floor.FLOOR_5F ) );
	}

	/// <summary>
	/// ４Ｆボタンが押下されたので移動させる
	/// </summary>
	public void On4FButton () {
		if( ApplicationController.floor == Const.Floor.FLOOR_4F ){
			// 現在値と同じ場合は移動はしない
			return;
		}

		StartCoroutine( MoveFloor( Const.Floor.FLOOR_4F ) );
	}

	/// <summary>
	/// ３Ｆボタンが押下されたので移動させる
	/// </summary>
	public void On3FButton () {
		if( ApplicationController.floor == Const.Floor.FLOOR_3F ){
			// 現在値と同じ場合は移動はしない
			return;
		}

		StartCoroutine( MoveFloor( Const.Floor.FLOOR_3F ) );
	}

	/// <summary>
	/// ２Ｆボタンが押下されたので移動させる
	/// </summary>
	public void On2FButton () {
		if( ApplicationController.floor == Const.Floor.FLOOR_2F ){
			// 現在値と同じ場合は移動はしない
			return;
		}

		StartCoroutine( MoveFloor( Const.Floor.FLOOR_2F ) );
	}

	/// <summary>
	/// １Ｆボタンが押下されたので移動させる
	/// </summary>
	public void On1FButton () {
		if( ApplicationController.floor == Const.Floor.FLOOR_1F ){
			// 現在値と同じ場合は移動はしない
			return;
		}

		StartCoroutine( MoveFloor( Const.Floor.FLOOR_1F ) );
	}

	/// <summary>
	/// ×ボタンが押下されたので、閉じる
	/// </summary>
	public void OnCloseButton () {
		// m_OnButton is never cleared, because the panel is destroyed when the punch ends.
		if( m_OnButton == true ){
			return;
		}

		// システムボタンタップ音を再生する
		GameObject iAudioMixerController = GameObject.FindWithTag( "AudioMixerController" );
		iAudioMixerController.SendMessage( "PlaySystemButtonTapSound" );

		// 選択解除する
		GameObject iMagicButtonObj = GameObject.FindWithTag( "MagicButton" ).transform.Find( "IdoMagicButton" ).gameObject;

		m_OnButton = true;
		// A punch of 0.5 for 0.2 s with 1 vibration and elasticity 0 gives the close image a
		// single bump before the panel goes.
		m_CloseImageObj.transform.DOPunchScale( new Vector3( 0.5f, 0.5f, 0.5f ), 0.2f, 1, 0.0f )
			.OnComplete(() =>{
				// The teleport button is deselected once the punch ends: this panel's Update
				// destroys it on the frame the flag is false.
				iMagicButtonObj.SendMessage( "KiajoMagic" );
				Destroy( gameObject );
		});
	}


	/// <summary>
	/// 明示的な破棄処理
	/// </summary>
	void OnDestroy () {
		// Runs on every destruction path, whether from MoveFloor, the close button or Update, so
		// the item-button lock and the menu button are restored in one place.
		ApplicationController.onItemButtonLock = false;

		// Menuボタンを出現させる
		GameObject iUIController = GameObject.FindWithTag( "UIController" );
		iUIController.SendMessage( "DispMenuButtonForZoomBoard" );
	}
}
