/*
 * Drives one magic selection button, which shows a grey icon and a cross while its unlock entry is
 * OFF and toggles its selected state on tap. Selecting it clears the fire and ido buttons through
 * SendMessage, sets the shared selectMagic flag, enlarges the icon to 1.2 and starts the UIShiny
 * shine. Deselecting reverts all three. The m_OnTutorial state adds a tap-hint image. It ends when
 * Update sees an event entry turn ON or when another magic button clears this one.
 */
using UnityEngine;
using DG.Tweening;
using Coffee.UIExtensions;
using UnityEngine.UI;

public class ShuriMagicButton : MonoBehaviour {

	public GameObject	m_IconObj;
	public GameObject	m_ShuriMagicButtonIconImageObj;
	public Image m_ShuriMagicButtonIconImage;
	public Sprite m_ShuriMagicIconSprite;
	public Sprite m_ShuriMagicIconGreySprite;
	public GameObject	m_TapImageObj;
	public GameObject	m_BatsuImageObj;

	/// <summary>
	/// True while the tap hint is meant to be shown; OnEnable, KaijoFromOtherMagic and Update set
	/// it back to false.
	/// </summary>
	bool m_OnTutorial;

	void OnEnable () {
		m_OnTutorial = false;
		m_TapImageObj.SetActive (false);

		m_IconObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		SetInitUIShiny ();

		if (ApplicationController.eventInfo [Const.EventInfo.SHINO_HARI_STATUS] == Const.EventInfo.OFF) {
			m_ShuriMagicButtonIconImage.sprite = m_ShuriMagicIconGreySprite;
		} else {
			m_ShuriMagicButtonIconImage.sprite = m_ShuriMagicIconSprite;
		}
		m_BatsuImageObj.SetActive (ApplicationController.eventInfo [Const.EventInfo.SHINO_HARI_STATUS] == Const.EventInfo.OFF);
	}

	/// <summary>
	/// Stops the shine and rewinds its sweep position to 0 so the next play starts from the
	/// beginning.
	/// </summary>
	void SetInitUIShiny () {

		UIShiny uiShiny = m_ShuriMagicButtonIconImageObj.GetComponent<UIShiny> ();

		uiShiny.play = false;
		uiShiny.location = 0f;
	}

	void Update () {

		if (m_OnTutorial){
			// Polled every frame during the tutorial; once this entry is ON, the hint is hidden
			// and the MagicButton object is told the tutorial is over.
			if (ApplicationController.eventInfo [69] == Const.EventInfo.ON) {
				m_OnTutorial = false;
				m_TapImageObj.SetActive (false);
				GameObject.FindWithTag ("MagicButton").SendMessage ("EndTutorialRepair");
			}
		}

	}

	public void OnShuriMagicButton () {

		// Taps are ignored while the magic buttons are moving or while this magic is still locked.
		if (MagicButtonObj.m_OnMove) {
			return;
		}

		if (ApplicationController.eventInfo [Const.EventInfo.SHINO_HARI_STATUS] == Const.EventInfo.OFF) {
			return;
		}

		GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlaySystemButtonTapSound");

		// A second tap on the selected button deselects it, so the button toggles.
		if (ApplicationController.selectMagic [Const.Magic.SHURI]) {
			KaijoProc ();

			if (m_OnTutorial) {
				TutorialProc ();
			}

		} else {
			GameObject.FindWithTag ("MagicButton").transform.Find ("FireMagicButton").SendMessage ("KaijoFromOtherMagic");
			GameObject.FindWithTag ("MagicButton").transform.Find ("IdoMagicButton").SendMessage ("KiajoMagic");

			ApplicationController.selectMagic [Const.Magic.SHURI] = true;
			m_IconObj.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);

			UIShiny uiShiny = m_ShuriMagicButtonIconImageObj.GetComponent<UIShiny> ();
			uiShiny.play = true;

			if (m_OnTutorial) {
				m_ShuriMagicButtonIconImageObj.transform.localScale = new Vector3 (1f, 1f, 1f);
				// The tap hint moves to this position while the magic is selected, and
				// TutorialProc puts it back at -84 after deselection.
				m_TapImageObj.transform.localPosition = new Vector3 (-281.7f, 7f, 0f);
			}

		}

	}

	/// <summary>
	/// Only deselects and leaves the tutorial state alone; KaijoFromOtherMagic also ends the
	/// tutorial.
	/// </summary>
	void KaijoProc () {
		ApplicationController.selectMagic [Const.Magic.SHURI] = false;
		m_IconObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		SetInitUIShiny ();
	}

	/// <summary>
	/// Received by SendMessage when another magic button is chosen, for example from
	/// TokiMagicButton.
	/// </summary>
	void KaijoFromOtherMagic () {
		m_OnTutorial = false;
		m_TapImageObj.SetActive (false);
		KaijoProc ();
	}

	void TutorialProc () {
		m_OnTutorial = true;
		m_TapImageObj.SetActive (true);
		m_TapImageObj.transform.localPosition = new Vector3 (-84f, 0f, 0f);
	}

	void ShunoMagicIcon () {
		KaijoProc ();
		m_TapImageObj.SetActive (false);
	}

}
