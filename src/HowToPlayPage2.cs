/*
 * Second how-to-play page loops a tap demo with one DOTween sequence. The marker waits 1 s and
 * slides for 1.5 s to the selection, then slides 1.5 s back while the door swaps to open, holds
 * for 2 s, resets and restarts. The sequence is built paused in Awake, restarted from a reset
 * state on every enable, and killed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// タイトルの遊び方のPages2画面のスクリプト
/// </summary>
public class HowToPlayPage2 : HowToPlayPage {

	// タップ画像のGameObject
	public GameObject	m_TapImageObj;
	public GameObject	m_SelectImageObj;
	public GameObject	m_DoorObj;
	public GameObject	m_OpenDoorObj;

	private Sequence	sequence;

	/// <summary>
	/// Awake関数
	/// </summary>
	void Awake () {

		// Built in Awake, which Unity runs before this component's first OnEnable, so the Restart
		// there always has a sequence.
		sequence = DOTween.Sequence ();

		//対象を移動させる
		sequence
			.Append (m_TapImageObj.transform.DOLocalMove (new Vector3(-16.0f, -275.0f, 0.0f), 1.5f, false).SetDelay(1.0f).OnComplete (() => {
				m_SelectImageObj.SetActive( true );
			}))
			.Append (m_TapImageObj.transform.DOLocalMove (new Vector3(0.0f, -70.0f, 0.0f), 1.5f, false).OnComplete (() => {
				m_DoorObj.SetActive(false);
				m_OpenDoorObj.SetActive(true);
			}))
			.Append (m_TapImageObj.transform.DOLocalMove (new Vector3(0.0f, -70.0f, 0.0f), 2.0f, false).OnComplete (() => {
				AnimationInitProc();
				sequence.Restart(true);
			}));

		sequence.Pause ();
	}

	protected override void OnEnable () {

		base.OnEnable();

		AnimationInitProc();
		sequence.Restart();
	}

	/// <summary>
	/// The self-restarting sequence goes with the page.
	/// </summary>
	void OnDestroy () {
		sequence.Kill();
	}

	/// <summary>
	/// ページ表示時の演出
	/// </summary>
	private void AnimationInitProc(){
		m_TapImageObj.transform.localPosition = new Vector3(0.0f, -70.0f, 0.0f);
		m_SelectImageObj.SetActive( false );
		m_DoorObj.SetActive(true);
		m_OpenDoorObj.SetActive(false);
	}

}
