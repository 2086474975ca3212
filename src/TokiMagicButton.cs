/*
 * Selects the time-stop magic and opens the time-stop board. A tap does nothing while the buttons
 * are moving, while this magic is locked or while it is already selected. Otherwise it clears the
 * fire, shuri and ido selections, hides the magic buttons, sets the TOKI flag and asks
 * UIController to show the board. The board clears the flag again in its OnDestroy.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TokiMagicButton : MonoBehaviour {

	public	GameObject	m_TokiMagicButtonIconImageObj;
	public Image m_TokiMagicButtonIconImage;
	public Sprite m_TokiMagicIconSprite;
	public Sprite m_TokiMagicIconGreySprite;
	public	GameObject	m_BatsuImageObj;

	void OnEnable () {
		if (ApplicationController.eventInfo [Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.OFF) {
			m_TokiMagicButtonIconImage.sprite = m_TokiMagicIconGreySprite;
		} else {
			m_TokiMagicButtonIconImage.sprite = m_TokiMagicIconSprite;
		}
		m_BatsuImageObj.SetActive (ApplicationController.eventInfo [Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.OFF);
	}

	public void OnTokiMagicButton () {

		if (MagicButtonObj.m_OnMove) {
			return;
		}

		if (ApplicationController.eventInfo [Const.EventInfo.JIKEN_HARI_STATUS] == Const.EventInfo.OFF) {
			return;
		}

		// Unlike the shuri button this doesn't toggle; the flag stays set until TimeStopBoard is
		// destroyed.
		if (!ApplicationController.selectMagic [Const.Magic.TOKI]) {

			GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlaySystemButtonTapSound");

			GameObject.FindWithTag ("MagicButton").transform.Find ("FireMagicButton").SendMessage ("KaijoFromOtherMagic");
			GameObject.FindWithTag ("MagicButton").transform.Find ("ShuriMagicButton").SendMessage ("KaijoFromOtherMagic");
			GameObject.FindWithTag ("MagicButton").transform.Find ("IdoMagicButton").SendMessage ("KiajoMagic");

			GameObject.FindWithTag ("MagicButton").SendMessage ("UnDispButton");

			ApplicationController.selectMagic [Const.Magic.TOKI] = true;

			GameObject.FindWithTag ("UIController").SendMessage ("DispTimeStopBoard");
		}

	}

}
