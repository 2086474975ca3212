/*
 * Toggles the floor-move magic on this button and keeps its icon in step with the shared state. A
 * press is ignored while MagicButtonObj.m_OnMove is set or event slot 18 is OFF. Otherwise it
 * either deselects, clearing ApplicationController.selectMagic[IDO] and destroying every
 * MoveFloorBoard-tagged object, or selects. Selecting sends KaijoFromOtherMagic to the fire and
 * shuri buttons, sets the flag, enlarges the icon, starts its UIShiny effect and asks the
 * UIController to DispMoveFloorBoard. KiajoMagic and ShunoMagicIcon are also reached by
 * SendMessage from MoveFloorBoard and MagicButtonObj.
 */
using UnityEngine;
using Coffee.UIExtensions;
using UnityEngine.UI;

/// <summary>
/// 移動の魔法ボタン
/// </summary>
public class IdoMagicButton : MonoBehaviour {
	
	public GameObject						m_IconObj;							// アイコンのオブジェクト
	public GameObject						m_IdoMagicButtonIconImageObj;		// アイコンのオブジェクト
	public Image							m_IdoMagicButtonIconImage;			// アイコンの画像
	public Sprite							m_IdoMagicIconSprite;				// アイコンのスプライト
	public Sprite							m_IdoMagicIconGreySprite;			// アイコンのスプライト
	public GameObject						m_BatsuImageObj;					// バツ画像


	/// <summary>
	/// 起動時処理
	/// </summary>
	void OnEnable () {
		// Each enable puts the icon back to scale 1 and stops the shine, so it starts unselected
		// however it was left.
		m_IconObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

		SetInitUIShiny();

		// While event slot 18 is OFF, the icon is grey, the cross image shows and OnIdoMagicButton
		// ignores presses.
		if( ApplicationController.eventInfo[ 18 ] == Const.EventInfo.OFF ){
			m_IdoMagicButtonIconImage.sprite = m_IdoMagicIconGreySprite;
		}else{
			m_IdoMagicButtonIconImage.sprite = m_IdoMagicIconSprite;
		}

		m_BatsuImageObj.SetActive( ApplicationController.eventInfo[ 18 ] == Const.EventInfo.OFF );
	}

	/// <summary>
	/// キラキラエフェクトの初期化
	/// </summary>
	void SetInitUIShiny () {
		// Stopping play and rewinding location to 0 leaves the shine at its start, ready for a
		// later selection to set play again.
		UIShiny uiShiny = m_IdoMagicButtonIconImageObj.GetComponent<UIShiny>();
		uiShiny.play = false;
		uiShiny.location = 0.0f;
	}


	/// <summary>
	/// ボタン押下イベント
	/// </summary>
	public void OnIdoMagicButton () {
		// m_OnMove is MagicButtonObj's static flag, set while the button fan slides open or shut.
		if (MagicButtonObj.m_OnMove) {
			return;
		}

		if( ApplicationController.eventInfo[ 18 ] == Const.EventInfo.OFF ){
			return;
		}

		GameObject iAudioMixerController = GameObject.FindWithTag( "AudioMixerController" );
		iAudioMixerController.SendMessage( "PlaySystemButtonTapSound" );

		// 既に選択されている場合は解除
		if ( ApplicationController.selectMagic[ Const.Magic.IDO ] ) {
			// Second press on a selected button: the flag is cleared and open floor boards are
			// destroyed at once rather than on their own next Update.
			KiajoMagic();

			// 移動の魔法ＵＩを解除
			GameObject[] iMoveFloorBoardObjArray = GameObject.FindGameObjectsWithTag( "MoveFloorBoard" );
			for( int i = 0; i < iMoveFloorBoardObjArray.Length; i++ ){
				Destroy( iMoveFloorBoardObjArray[ i ] );
			}
		}else{
			//他の選択魔法解除
			GameObject	iOtherMagicButtonObj	= GameObject.FindWithTag( "MagicButton" ).transform.Find( "FireMagicButton" ).gameObject;
						// The FireMagicButton and ShuriMagicButton siblings under the
						// MagicButton-tagged object are told KaijoFromOtherMagic before this
						// button takes the selection.
						iOtherMagicButtonObj.SendMessage( "KaijoFromOtherMagic" );

			iOtherMagicButtonObj				=GameObject.FindWithTag( "MagicButton" ).transform.Find( "ShuriMagicButton" ).gameObject;
			iOtherMagicButtonObj.SendMessage( "KaijoFromOtherMagic" );

			// 選択状態にする
			ApplicationController.selectMagic[ Const.Magic.IDO ] = true;
			m_IconObj.transform.localScale = new Vector3( 1.2f, 1.2f, 1.2f );
			// キラキラエフェクトＯＮを設定する
			UIShiny uiShiny = m_IdoMagicButtonIconImageObj.GetComponent<UIShiny>();
			uiShiny.play = true;
			// 移動の魔法を起動
			GameObject iUIController = GameObject.FindWithTag( "UIController" );
			// Sent after the flag is set to true, so a MoveFloorBoard created from it does not
			// destroy itself in its first Update.
			iUIController.SendMessage( "DispMoveFloorBoard" );
		}
	}

	/// <summary>
	/// 魔法の解除処理
	/// </summary>
	void KiajoMagic () {
		// 未選択状態にする
		ApplicationController.selectMagic[ Const.Magic.IDO ] = false;
		m_IconObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		SetInitUIShiny();
	}

	/// <summary>
	/// メニューのボタンが押下されて、展開中の魔法ボタンを閉じる処理
	/// </summary>
	void ShunoMagicIcon () {
		// Sent by MagicButtonObj.ShunoProc when the fan closes; it clears selection and removes
		// any floor board whether or not this button was selected.
		KiajoMagic();

		// 展開状態で移動用ＵＩが出現している可能性があるので、移動用ＵＩも解除
		GameObject[] iMoveFloorBoardObjArray = GameObject.FindGameObjectsWithTag( "MoveFloorBoard" );
		for( int i = 0; i < iMoveFloorBoardObjArray.Length; i++ ){
			Destroy( iMoveFloorBoardObjArray[ i ] );
		}
	}
}
