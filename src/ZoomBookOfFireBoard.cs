/*
 * Shows a zoomed fire book that opens on screen, and on its first viewing a follow-up animation.
 * Start locks movement, hides the menu, spawns the book model and its background, and records the
 * first opening. OpenBook then moves and scales the book, triggers its open animation and releases
 * the movement lock. Closing reverses the UI changes, and OnDestroy releases the lock and removes
 * the book.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ZoomBookOfFireBoard : MonoBehaviour {

	GameObject m_CloseImageObj;

	GameObject m_ItemBookOfFireObj;

	bool	m_OnButton;
	/// <summary>
	/// Set only when this viewing changed the unlock entry from OFF, which gates the animation
	/// panel in OpenBook.
	/// </summary>
	bool	m_OnOpenFirst;

	void Awake () {

		m_CloseImageObj = gameObject.transform.Find ("CloseButton/CloseImage").gameObject;

	}

	void Start () {
		ApplicationController.onMoveLock = true;

		GameObject.FindWithTag ("UIController").SendMessage ("UnDispMenuButtonForZoomBoard");
			
		// The book has no parent, so these local values act as its world position, rotation and
		// scale.
		m_ItemBookOfFireObj = Instantiate (Resources.Load ("Original/item_bookOfFire")) as GameObject;
		m_ItemBookOfFireObj.transform.localPosition = new Vector3 (0f, -7.8f, +2f);
		m_ItemBookOfFireObj.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		m_ItemBookOfFireObj.transform.localScale = new Vector3 (1, 1, 1);

		GameObject.FindWithTag ("ItemController").SendMessage ("DispZoomItemBGForHint", true);

		// 火の魔術の本のオープンを一発目として登録する
		if (ApplicationController.eventInfo [Const.EventInfo.UNLOCK_CHANGE_MAGIC] == Const.EventInfo.OFF) {
			ApplicationController.SaveEventInfoProc (Const.EventInfo.UNLOCK_CHANGE_MAGIC);
			m_OnOpenFirst = true;
		}

		StartCoroutine (OpenBook ());
	}

	IEnumerator OpenBook () {

		yield return new WaitForSeconds (0.3f);

		// When onAspect919 is set, the book ends smaller (0.63 against 0.8) and slightly less far
		// right (0.204 against 0.25).
		if (ApplicationController.onAspect919) {
			var seq = DOTween.Sequence ();
			seq.Append (m_ItemBookOfFireObj.transform.DOLocalMove (new Vector3 (0.204f, -7.8f, +2f), 0.5f));
			seq.Join (m_ItemBookOfFireObj.transform.DOScale (new Vector3 (0.63f, 0.63f, 0.63f), 0.5f));
		} else {
			var seq = DOTween.Sequence ();
			seq.Append (m_ItemBookOfFireObj.transform.DOLocalMove (new Vector3 (0.25f, -7.8f, +2f), 0.5f));
			seq.Join (m_ItemBookOfFireObj.transform.DOScale (new Vector3 (0.8f, 0.8f, 0.8f), 0.5f));
		}

		Animator anime = m_ItemBookOfFireObj.GetComponent<Animator> ();
		anime.SetTrigger ("OpenBook");

		yield return new WaitForSeconds (1.0f);
		// Movement stays locked for about 1.3 seconds after Start: 0.3 s before the tween and 1.0
		// s after the trigger.
		ApplicationController.onMoveLock = false;

		if (m_OnOpenFirst) {
			// アニメーションを表示する
			Transform parentTr = GameObject.FindWithTag ("PanelWall").transform;
			GameObject panel = Instantiate (Resources.Load ("Original/AnimeFireImage") as GameObject, parentTr);
			panel.transform.localPosition = new Vector3 (148.5f, 225.3f, 0f);
			panel.transform.localScale = new Vector3 (1, 1, 1);
		}

	}

	public void OnCloseButton () {

		// Blocks repeated taps, so the 0.2-second punch and its callback run once.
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
		// Releasing the lock here also covers destruction before OpenBook reached its own release.
		ApplicationController.onMoveLock = false;
		if (m_ItemBookOfFireObj != null) {
			Destroy (m_ItemBookOfFireObj);
		}
	}

}
