/*
 * Shows a zoomed magic wand model and, when closed, replaces it with an animation panel. Start
 * hides the menu, spawns the wand from the prefab assigned in the inspector and shows the hint
 * background. A close tap plays a punch on the close image. Its callback removes the wand,
 * restores the background and menu, places the animation under PanelWall and destroys the board.
 */
using UnityEngine;
using DG.Tweening;

public class ZoomMagicWandBoard : MonoBehaviour {

	public GameObject m_ItemMagicWandPrefab;

	GameObject m_CloseImageObj;

	GameObject m_ItemMagicWandObj;

	bool	m_OnButton;

	void Awake () {

		m_CloseImageObj = gameObject.transform.Find ("CloseButton/CloseImage").gameObject;

	}

	void Start () {

		GameObject.FindWithTag ("UIController").SendMessage ("UnDispMenuButtonForZoomBoard");

		m_ItemMagicWandObj = Instantiate (m_ItemMagicWandPrefab);
		m_ItemMagicWandObj.transform.localPosition = new Vector3 (0.09f, -7.631f, +1.819f);
		m_ItemMagicWandObj.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 30));
		m_ItemMagicWandObj.transform.localScale = new Vector3 (8, 8, 8);


		GameObject.FindWithTag ("ItemController").SendMessage ("DispZoomItemBGForHint", true);
	}

	public void OnCloseButton () {

		if (m_OnButton) {
			return;
		}

		GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlaySystemButtonTapSound");
		m_OnButton = true;
		m_CloseImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.2f, 1, 0f)
			.OnComplete (() => {
				// The wand is destroyed inside the callback, before the board itself.
				Destroy (m_ItemMagicWandObj);

				GameObject.FindWithTag ("ItemController").SendMessage ("DispZoomItemBGForHint", false);
				GameObject.FindWithTag ("UIController").SendMessage ("DispMenuButtonForZoomBoard");

				Transform parentTr = GameObject.FindWithTag ("PanelWall").transform;
				GameObject panelObj = Resources.Load ("Original/AnimeMagicWandImage") as GameObject;
				// Unlike the book boards, this panel is spawned on every close, parented to
				// PanelWall at triple scale.
				GameObject panel = Instantiate (panelObj, parentTr);
				panel.transform.localPosition = new Vector3 (0f, 0f, 0f);
				panel.transform.localScale = new Vector3 (3f, 3f, 3f);

				Destroy (this.gameObject);
			});
	}

}
