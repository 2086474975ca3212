/*
 * Drives this object's AudioSource for the moving piece. It plays when the renderer becomes
 * visible, but only after unlocking and while F3_POS3_HASHIRU_TANSU is OFF. It stops when the
 * renderer leaves view and answers the PlayTansuSound and StopTansuSound messages. Update stops
 * playback when Time.timeScale is 0 and restarts it when the scale returns to exactly 1, under the
 * same event condition.
 */
using UnityEngine;

/// <summary>
/// F3の走る箪笥の監視クラス
/// CWA21-P55J-01
/// </summary>
public class F3HashiruTansuCheckCamera : MonoBehaviour
{
	private AudioSource m_AudioSource;
	/// <summary>
	/// m_OnTimeStop records that a pause stopped the sound, so a resume restarts only audio that
	/// was cut off by the time stop.
	/// </summary>
	private bool m_OnTimeStop;

	/// <summary>
	/// 目覚め
	/// </summary>
	private void Awake()
	{
		this.m_AudioSource = this.gameObject.GetComponent<AudioSource>();
		this.m_OnTimeStop = false;
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		if (Time.timeScale == 0f && this.m_AudioSource.isPlaying)
		{
			// タイムスケールが止まったのでサウンドも止める
			this.m_AudioSource.Stop();
			this.m_OnTimeStop = true;
		}

		// Only a time scale of exactly 1 counts as a resume; any other nonzero scale keeps the
		// flag set.
		if (this.m_OnTimeStop && Time.timeScale == 1f)
		{
			// 再開したがサウンドが止まっているので再スタートさせる
			this.m_OnTimeStop = false;
			if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON &&
			   ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF)
			{
				this.m_AudioSource.Play();
			}
		}
	}

	/// <summary>
	/// カメラ内表示時
	/// </summary>
	private void OnBecameVisible()
	{
		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON &&
		   ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			this.m_AudioSource.Play();
		}
	}

	/// <summary>
	/// カメラ外表示時
	/// </summary>
	private void OnBecameInvisible()
	{
		this.m_AudioSource.Stop();
	}

	/// <summary>
	/// タンス演出サウンドスタート
	/// </summary>
	private void PlayTansuSound()
	{
		this.m_AudioSource.Play();
	}

	/// <summary>
	/// タンス演出サウンドストップ
	/// </summary>
	private void StopTansuSound()
	{
		this.m_AudioSource.Stop();
	}
}
