/*
 * Shows a stopwatch that freezes game time for twelve real seconds and restores everything when it
 * is destroyed. Awake hides the menu button and every grandchild of PanelWallCanvas.
 * StartStopWatch then animates the watch, sets Time.timeScale to 0 and starts the timer, and
 * Update advances that timer with real time because scaled time no longer moves. The board ends on
 * timeout, on the close button or when the puzzle child reports an unlock. All three paths call
 * Destroy, so OnDestroy resets timeScale, the TOKI selection and the hidden panels.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TimeStopBoard : MonoBehaviour {

	GameObject	m_ShikakeHashiruTansuBoardObj;
	GameObject	m_ShikakeTansuBGImageObj;
	GameObject	m_CloseImageObj;

	GameObject	m_StopWatchObj;
	GameObject	m_StopWatchOffImageObj;
	GameObject	m_StopWatchOnImageObj;
	GameObject	m_StopWatchHariImageObj;

	bool	m_OnTimer;

	/// <summary>
	/// Real seconds since time was stopped; the board closes once this passes 12.
	/// </summary>
	float	m_Timer;
	float	m_RealDeltaTime;
	float	m_LastRealTime;
	float	m_SoundTimer;

	bool	m_OnButton;
	bool	m_OnUnLockShikake;

	AudioSource m_AudioSource;
	public AudioClip	m_TokeiKachiSound;
	public AudioClip	m_TokeiHariSound;

	void Awake () {

		m_AudioSource = gameObject.GetComponent<AudioSource> ();

		m_ShikakeHashiruTansuBoardObj = gameObject.transform.Find ("ShikakeHasiruTansuBoard").gameObject;
		// The puzzle board and its background start hidden and are only shown through
		// DispShikakeHashiruTansuBoard.
		m_ShikakeHashiruTansuBoardObj.SetActive (false);
		m_ShikakeTansuBGImageObj = GameObject.FindWithTag ("ItemController").transform.Find ("ItemBGCanvas/ShikakeTansuBGImage").gameObject;
		m_ShikakeTansuBGImageObj.SetActive (false);
		m_CloseImageObj = gameObject.transform.Find ("CloseButton/CloseImage").gameObject;

		m_StopWatchObj = gameObject.transform.Find ("StopWatchObj").gameObject;
		m_StopWatchOffImageObj = gameObject.transform.Find ("StopWatchObj/StopWatchOffImage").gameObject;
		m_StopWatchOnImageObj = gameObject.transform.Find ("StopWatchObj/StopWatchOnImage").gameObject;
		m_StopWatchHariImageObj = gameObject.transform.Find ("StopWatchObj/StopWatchHariImage").gameObject;

		GameObject.FindWithTag ("UIController").SendMessage ("UnDispMenuButton");

		// PanelWallCanvas以下を非表示
		GameObject panelWall = GameObject.FindWithTag ("PanelWall").gameObject.transform.Find ("PanelWallCanvas").gameObject;
		// Only the two levels below PanelWallCanvas are deactivated, and OnDestroy reactivates the
		// same set.
		foreach (Transform childTr in panelWall.transform) {

			foreach (Transform childTr2 in childTr.transform) {
				childTr2.gameObject.SetActive (false);
			}
		}

		StartCoroutine (StartStopWatch ());
	}

	IEnumerator StartStopWatch () {

		m_StopWatchObj.transform.localPosition = new Vector3 (0f, 100f, 0f);
		m_StopWatchObj.transform.localScale = new Vector3 (3f, 3f, 3f);

		m_StopWatchOffImageObj.SetActive (true);
		m_StopWatchOnImageObj.SetActive (false);

		// These two waits run before timeScale is set to 0, so they use normal scaled time.
		yield return new WaitForSeconds (0.35f);

		m_StopWatchOffImageObj.SetActive (false);
		m_StopWatchOnImageObj.SetActive (true);

		m_AudioSource.clip = m_TokeiKachiSound;
		m_AudioSource.Play ();

		yield return new WaitForSeconds (0.35f);

		// 元の位置に移動し、サウンドを鳴らし始める

		Sequence sequence = DOTween.Sequence();
		sequence.Append(m_StopWatchObj.transform.DOLocalMove (new Vector3 (-210f, 400f, 0f), 0.5f)
			.OnComplete (() => {

				GameObject[] hashiruTansuArray = GameObject.FindGameObjectsWithTag ("HashiruTansu");
				for (int i = 0; i < hashiruTansuArray.Length; i++) {
					// Every object tagged HashiruTansu gets AdjustPos just before time is stopped.
					hashiruTansuArray [i].SendMessage ("AdjustPos");
				}

				// 時間停止
				Time.timeScale = 0f;

				if (ApplicationController.floor == Const.Floor.FLOOR_2F) {
					GameObject.FindWithTag ("RoomController").transform.Find ("Floor2F").SendMessage ("DispAllNekoAshiato");
				}

				// Update replays this clock-hand clip once per real second.
				m_AudioSource.clip = m_TokeiHariSound;
				m_AudioSource.Play ();

				m_OnTimer = true;
			})
		);
		sequence.Join(m_StopWatchObj.transform.DOScale(new Vector3(1f,1f,1f),0.5f));

	}

	void Update () {

		if (m_OnTimer) {
			CalcRealDeltaTime ();
			// Time.deltaTime is 0 while timeScale is 0, so the hand, the sound and the timeout all
			// use the real-time delta.
			m_Timer += m_RealDeltaTime;


			if (m_Timer <= 12f) {
				// At -30 degrees per real second, the hand turns a full -360 degrees over the 12
				// seconds.
				m_StopWatchHariImageObj.transform.Rotate (new Vector3 (0f, 0f, -30f) * m_RealDeltaTime);
				m_SoundTimer += m_RealDeltaTime;
				if (m_SoundTimer >= 1f) {
					m_AudioSource.Play ();
					m_SoundTimer = 0f;
				}
			} else {
				GameObject.FindWithTag ("UIController").SendMessage ("DispMenuButton");
				Destroy (this.gameObject);
			}
		}
	}

	// RealtimeSinceStartupの1Fで経過した秒を算出
	void CalcRealDeltaTime () {
		// On the first call there is no previous sample, so the delta comes out as 0 instead of
		// the whole time since startup.
		if (m_LastRealTime == 0) {
			m_LastRealTime = Time.realtimeSinceStartup;
		}

		m_RealDeltaTime = Time.realtimeSinceStartup - m_LastRealTime;
		m_LastRealTime = Time.realtimeSinceStartup;
	}

	public void OnCloseButton () {
		// Time resumes before the double-tap guard, so a repeated tap also restores it.
		Time.timeScale = 1f;

		if (m_OnButton) {
			return;
		}
		GameObject.FindWithTag ("AudioMixerController").SendMessage ("PlaySystemButtonTapSound");
		m_OnButton = true;
		m_CloseImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.2f, 1, 0f)
			.OnComplete (() => {
				GameObject.FindWithTag ("UIController").SendMessage ("DispMenuButton");

				Destroy (this.gameObject);
			});
	}

	void OnDestroy () {
		// Clears the flag that TokiMagicButton sets, so the time-stop button can be tapped again.
		ApplicationController.selectMagic [Const.Magic.TOKI] = false;
		Time.timeScale = 1f;

		GameObject panelWall = GameObject.FindWithTag ("PanelWall").gameObject.transform.Find ("PanelWallCanvas").gameObject;
		foreach (Transform childTr in panelWall.transform) {

			foreach (Transform childTr2 in childTr.transform) {
				childTr2.gameObject.SetActive (true);
			}
		}

		GameObject.FindWithTag ("PanelWall").SendMessage ("DispMoveButton");
		m_ShikakeTansuBGImageObj.SetActive (false);
		// PanelWall gets OnScreenButton with this value only after a successful unlock.
		if (m_OnUnLockShikake) {
			GameObject.FindWithTag ("PanelWall").SendMessage ("OnScreenButton", 442);
		}

	}

	void DispShikakeHashiruTansuBoard () {
		// Hides PanelWall's move button and shows the puzzle with its background; OnDestroy shows
		// the move button again.
		GameObject.FindWithTag ("PanelWall").SendMessage ("UnDispMoveButton");
		m_ShikakeTansuBGImageObj.SetActive (true);
		m_ShikakeHashiruTansuBoardObj.SetActive (true);
	}

	/// <summary>
	/// Sent by the ShikakeHasiruTansuBoard child when its code is entered; the flag makes OnDestroy
	/// forward the unlock to PanelWall.
	/// </summary>
	void UnLockShikakeHashiruTansuBoard () {
		m_OnUnLockShikake = true;

		GameObject.FindWithTag ("UIController").SendMessage ("DispMenuButton");
		Destroy (this.gameObject);
	}

}
