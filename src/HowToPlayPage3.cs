/*
 * Third how-to-play page loops a tap demo. After 1 s the marker slides for 1.5 s from (0, -70) to
 * the selection and the select image appears; it stays 1.5 s before the scale-up object appears,
 * then 2 s more before everything resets and restarts. As on the second page, the sequence is
 * built paused in Awake, restarted on each enable and killed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// タイトルの遊び方のPages3画面のスクリプト
/// </summary>
public class HowToPlayPage3 : HowToPlayPage {
	
	// タップ画像のGameObject
	public GameObject	m_TapImageObj;
	public GameObject	m_SelectImageObj;
	public GameObject	m_ScaleUpObj;

	private Sequence	sequence;

	/// <summary>
	/// Awake関数
	/// </summary>
	void Awake () {
		
		sequence = DOTween.Sequence ();

		//対象を移動させる
		sequence
			.Append (m_TapImageObj.transform.DOLocalMove (new Vector3(-16.0f, -275.0f, 0.0f), 1.5f, false).SetDelay(1.0f).OnComplete (() => {
				m_SelectImageObj.SetActive( true );
			}))
			.Append (m_TapImageObj.transform.DOLocalMove (new Vector3(-16.0f, -275.0f, 0.0f), 1.5f, false).OnComplete (() => {
				m_ScaleUpObj.SetActive(true);
			}))
			.Append (m_TapImageObj.transform.DOLocalMove (new Vector3(-16.0f, -275.0f, 0.0f), 2.0f, false).OnComplete (() => {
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
		m_ScaleUpObj.SetActive(false);
	}

}
