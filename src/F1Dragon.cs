/*
 * Alternates the dragon's Animator between two triggers every 10 seconds. Update adds deltaTime
 * and, on reaching 10, fires tosenboGyoro or tosenboGyoroModosu depending on m_OnGyoro, then flips
 * the flag and resets the timer.
 */
using UnityEngine;

/// <summary>
/// F1のドラゴンクラス
/// CWA21-P53J-08
/// </summary>
public class F1Dragon : MonoBehaviour
{
	// ドラゴンアニメーション
	private Animator m_DragonAnime;

	// ドラゴンジャイロフラグ
	private bool m_OnAnime;
	/// <summary>
	/// m_OnGyoro records which trigger fired last; it starts false, so the first trigger after
	/// enable is tosenboGyoro, about 10 s in.
	/// </summary>
	private bool m_OnGyoro;
	private float m_Timer;

	/// <summary>
	/// 有効化
	/// </summary>
	private void OnEnable()
	{
		this.m_DragonAnime = this.gameObject.GetComponent<Animator>();
		this.m_Timer = 0f;

		this.m_OnGyoro = false;
		this.m_OnAnime = true;
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// ドラゴンアニメーションチェック
		if (this.m_OnAnime)
		{
			this.m_Timer += Time.deltaTime;
			if (this.m_Timer >= 10f)
			{
				if (this.m_OnGyoro)
				{
					// ドラゴンジャイロモード終了アニメーション
					this.m_DragonAnime.SetTrigger("tosenboGyoroModosu");
					this.m_OnGyoro = false;
					this.m_Timer = 0f;
				}
				else
				{
					// ドラゴンジャイロモードアニメーション
					this.m_DragonAnime.SetTrigger("tosenboGyoro");
					this.m_OnGyoro = true;
					this.m_Timer = 0f;
				}
			}
		}
	}
}
