/*
 * Checks a four-button rune code and, when it matches, unlocks the board and tells its parent.
 * Each button tap plays a sound and passes through SetAngo, which keeps the last four presses in
 * m_AngoTBL. OnOKButton compares that table with a fixed sequence. On a match it unlocks, saves
 * the event and messages the parent; otherwise it plays the lock sound and clears the table.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShikakeHasiruTansuBoard : MonoBehaviour {

	private GameObject	m_GrpButtonObj;

	private Image[] m_ButtonImage = new Image[4];

	/// <summary>
	/// Holds 1-based button numbers in press order, oldest first, and 0 marks an empty slot.
	/// </summary>
	private int[] m_AngoTBL = new int[4];

	void Awake () {

		m_GrpButtonObj = gameObject.transform.Find ("GrpButtonObj").gameObject;

		gameObject.transform.Find ("LockImageObj").SendMessage ("LockKey");

		m_ButtonImage [0] = gameObject.transform.Find ("RuneButton1").GetComponent<Image> ();
		m_ButtonImage [1] = gameObject.transform.Find ("RuneButton2").GetComponent<Image> ();
		m_ButtonImage [2] = gameObject.transform.Find ("RuneButton3").GetComponent<Image> ();
		m_ButtonImage [3] = gameObject.transform.Find ("RuneButton4").GetComponent<Image> ();

		ClearAngo ();

	}

	void ClearAngo () {

		for (int i = 0; i < m_AngoTBL.Length; i++) {
			m_AngoTBL [i] = 0;
		}
	}

	public void OnOKButton () {

		// While this event entry is OFF, every entry is rejected, even the right sequence.
		if (ApplicationController.eventInfo [97] == Const.EventInfo.OFF) {
			GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlayLockKeySound");
			ClearAngo ();
			return;
		}

		// Only presses 4, 1, 2, 3 in that order pass: the table goes [0,0,0,4], [0,0,4,1],
		// [0,4,1,2], [4,1,2,3]. Fewer presses leave a leading 0 and fail.
		if (m_AngoTBL [0] == 4 && m_AngoTBL [1] == 1 && m_AngoTBL [2] == 2 && m_AngoTBL [3] == 3) {
			gameObject.transform.Find ("LockImageObj").SendMessage ("UnlockKey");
			m_GrpButtonObj.SetActive (false);
			ApplicationController.SaveEventInfoProc ((int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU);

			Transform panelTr = this.gameObject.transform.parent;
			panelTr.SendMessage ("UnLockShikakeHashiruTansuBoard");

		} else {
			GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlayLockKeySound");
			ClearAngo ();
		}
	}

	public void OnButton1 () {
		ButtonProc (0);
	}

	void ButtonProc (int _buttonNo) {

		GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlayButtonTapSound");

		SetAngo (_buttonNo);
	}

	void SetAngo (int _buttonNo) {

		// Once the oldest slot is filled the table is full, so taps after the fourth are ignored
		// until ClearAngo runs.
		if (m_AngoTBL [0] != 0) {
			return;
		}

		for (int i = 0; i < m_AngoTBL.Length - 1; i++) {
			m_AngoTBL [i] = m_AngoTBL [i+1];
		}
		// Existing entries shift one slot toward index 0 and the new press goes last, stored as
		// button index plus one so it can't be confused with an empty 0.
		m_AngoTBL [m_AngoTBL.Length - 1] = _buttonNo + 1;
	}

	public void OnButton2 () {
		ButtonProc (1);
	}
	public void OnButton3 () {
		ButtonProc (2);
	}
	public void OnButton4 () {
		ButtonProc (3);
	}
}
