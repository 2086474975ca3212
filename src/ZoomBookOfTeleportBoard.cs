/*
 * Shows a zoomed teleport book and, when it is opened for the first time, an extra animation panel
 * under PanelWall. Start sets the movement lock and hides the menu. It loads the book from
 * Resources, shows the hint background and checks the first-opening entry. The OpenBook coroutine
 * then tweens and opens the book and clears the lock after a further second. The close button and
 * OnDestroy undo those changes in turn.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ZoomBookOfTeleportBoard : MonoBehaviour {

	GameObject m_CloseImageObj;

	GameObject m_ItemBookOfTeleportObj;

	bool	m_OnButton;

	/// <summary>
	/// True only if this instance saved entry 18 from OFF, and OpenBook reads it to decide on the
	/// animation panel.
	/// </summary>
	bool	m_OnOpenFirst;

	void Awake () {

		m_CloseImageObj = gameObject.transform.Find ("CloseButton/CloseImage").gameObject;

	}

	void Start () {
		ApplicationController.onMoveLock = true;

		GameObject.FindWithTag ("UIController").SendMessage ("UnDispMenuButtonForZoomBoard");

		// Loaded without a parent, so the local transform values below are effectively world
		// values.
		m_ItemBookOfTeleportObj = Instantiate (Resources.Load ("Original/item_bookOfTeleport")) as GameObject;
		m_ItemBookOfTeleportObj.transform.localPosition = new Vector3 (0f, -7.8f, +2f);
		m_ItemBookOfTeleportObj.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		m_ItemBookOfTeleportObj.transform.localScale = new Vector3 (1, 1, 1);

		GameObject.FindWithTag ("ItemController").SendMessage ("DispZoomItemBGForHint", true);

		// 移動の魔術の本のオープンを一発目として登録する
		if (ApplicationController.eventInfo [18] == Const.EventInfo.OFF) {
			ApplicationController.SaveEventInfoProc (18);
			m_OnOpenFirst = true;
		}

		StartCoroutine (OpenBook ());
	}

	IEnumerator OpenBook () {

		yield return new WaitForSeconds (0.3f);

		// The onAspect919 layout uses scale 0.63 and x 0.184; the other layout uses 0.8 and x
		// 0.23, each over 0.5 seconds.
		if (ApplicationController.onAspect919) {
			var seq = DOTween.Sequence ();
			seq.Append (m_ItemBookOfTeleportObj.transform.DOLocalMove (new Vector3 (0.184f, -7.8f, +2f), 0.5f));
			seq.Join (m_ItemBookOfTeleportObj.transform.DOScale (new Vector3 (0.63f, 0.63f, 0.63f), 0.5f));
		} else {
			var seq = DOTween.Sequence ();
			seq.Append (m_ItemBookOfTeleportObj.transform.DOLocalMove (new Vector3 (0.23f, -7.8f, +2f), 0.5f));
			seq.Join (m_ItemBookOfTeleportObj.transform.DOScale (new Vector3 (0.8f, 0.8f, 0.8f), 0.5f));
		}

		Animator anime = m_ItemBookOfTeleportObj.GetComponent<Animator> ();
		anime.SetTrigger ("OpenBook");

		yield return new WaitForSeconds (1.0f);
		// This runs 1.0 second after the open trigger, giving a total lock of about 1.3 seconds
		// from Start.
		ApplicationController.onMoveLock = false;

		if (m_OnOpenFirst) {
			// アニメーションを表示する
			Transform parentTr = GameObject.FindWithTag ("PanelWall").transform;
			GameObject panel = Instantiate (Resources.Load ("Original/AnimeIdoImage") as GameObject, parentTr);
			panel.transform.localPosition = new Vector3 (64.8f, 127.5f, 0f);
			panel.transform.localScale = new Vector3 (1, 1, 1);
		}

	}

	public void OnCloseButton () {

		// The first tap sets m_OnButton, so later taps can't restart the punch or destroy twice.
		if (m_OnButton) {
			return;
		}
		GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlaySystemButtonTapSound");
		m_OnButton = true;
		m_CloseImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.2f, 1, 0f)
			.OnComplete (() => {
				GameObject.FindWithTag ("ItemController").SendMessage ("DispZoomItemBGForHint", false);
				GameObject.FindWithTag ("UIController").SendMessage ("DispMenuButtonForZoomBoard");
				Destroy (this.gameObject);
			});
	}

	void OnDestroy () {
		// The lock is cleared and the book model removed whatever path destroys the board.
		ApplicationController.onMoveLock = false;
		if (m_ItemBookOfTeleportObj != null) {
			Destroy (m_ItemBookOfTeleportObj);
		}
	}

}
