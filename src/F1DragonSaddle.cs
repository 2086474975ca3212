/*
 * Spins the saddle 0.5 degrees about Y every frame while bobbing it between a fixed point and a
 * spot 0.1 above its enable-time position. m_Timer rises at 0.2 per second, so each leg takes
 * about 5 s before m_OnUp reverses direction.
 */
using UnityEngine;

/// <summary>
/// F1の竜鞍クラス
/// CWA21-P53J-08
/// </summary>
public class F1DragonSaddle : MonoBehaviour
{
	// 竜鞍回転フラグ
	private bool m_OnTurn;
	private float m_Timer;

	// 上上下フラグ
	private bool m_OnUp;
	private Vector3 m_FromPos;
	private Vector3 m_ToPos;

	/// <summary>
	/// 有効化
	/// </summary>
	private void OnEnable()
	{
		this.m_OnTurn = false;
		this.m_Timer = 0f;

		this.m_OnUp = true;
		this.m_FromPos = new Vector3(-0.0175f, 1.5162f, -3.9042f);
		this.m_ToPos = this.gameObject.transform.localPosition;
		// m_ToPos is taken from the position at enable time, so re-enabling while mid-bob moves
		// the top of the bob as well.
		this.m_ToPos.y += 0.1f;

		this.m_OnTurn = true;
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		if (this.m_OnTurn)
		{
			this.gameObject.transform.Rotate(new Vector3(0f, 0.5f, 0f));

			this.m_Timer += Time.deltaTime * 0.2f;
			if (this.m_Timer <= 1f)
			{
				if (this.m_OnUp)
				{
					this.gameObject.transform.localPosition = 
						Vector3.Lerp(this.m_FromPos, this.m_ToPos, this.m_Timer);
				}
				else
				{
					this.gameObject.transform.localPosition = 
						Vector3.Lerp(this.m_ToPos, this.m_FromPos, this.m_Timer);
				}
			}
			else
			{
				// On the frame m_Timer passes 1, only the direction flips and the timer resets, so
				// the position is not updated that frame.
				this.m_OnUp = !this.m_OnUp;
				this.m_Timer = 0f;
			}
		}
	}
}
