/*
 * Moves this object around a loop of four points in the room and back to its start position when
 * unlocked. Update has two modes that share m_Timer and m_FromPos. m_OnRun lerps through m_ToPos
 * in 2 s legs, wrapping 0→1→2→3→0. m_OnUnLockRun makes one 2 s trip to m_StartPos, then stops the
 * sound and the Run animation and sends OnScreenButton 440. OnTapButton uses
 * ApplicationController.eventInfo to start the loop, send 443, or show the magic board. No code in
 * this class calls the other private handlers, so they are reachable only by message name.
 */
using UnityEngine;

/// <summary>
/// F3の走る箪笥クラス
/// CWA21-P55J-01
/// </summary>
public class F3HashiruTansu : MonoBehaviour
{
	// 初期位置
	private readonly Vector3 m_StartPos = new Vector3(0f, 0f, -4.18f);
	/// <summary>
	/// m_StartPos is where the unlock trip ends, and m_StartRotate is the rotation the object snaps
	/// to on arrival.
	/// </summary>
	private readonly Vector3 m_StartRotate = new Vector3(0f, 0f, 0f);

	// 箪笥の移動開始位置
	private readonly Vector3[] m_ToPos = new Vector3[]{
		new Vector3(1.58f, 0f, 3.25f),
		new Vector3(-2.26f, 0f, 2.78f),
		new Vector3(-2.24f, 0f, -1.9f),
		new Vector3(1.55f, 0f, -1.9f)
	};

	// 走るフラグ
	private bool m_OnRun;
	/// <summary>
	/// Both modes advance the same m_Timer, which is why UnLockMagic clears m_OnRun before setting
	/// m_OnUnLockRun.
	/// </summary>
	private bool m_OnUnLockRun;

	// 位置
	private Vector3 m_FromPos;
	/// <summary>
	/// m_RunPoint indexes m_ToPos and is kept in 0..3 by wrapping to 0 once it passes 3.
	/// </summary>
	private int m_RunPoint;
	private float m_Timer;

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		if (this.m_OnRun)
		{
			// At 0.5 per second, each leg takes 2 s; for example, 1 s in, the lerp places the
			// object halfway between m_FromPos and the target.
			this.m_Timer += Time.deltaTime * 0.5f;
			if (this.m_Timer <= 1f)
			{
				this.gameObject.transform.localPosition =
					Vector3.Lerp(this.m_FromPos, this.m_ToPos[this.m_RunPoint], this.m_Timer);
			}
			else
			{
				// On the frame m_Timer passes 1, the object does not move; it only advances and
				// wraps the index, re-aims and restarts the timer.
				this.m_RunPoint++;
				if (this.m_RunPoint > 3)
				{
					this.m_RunPoint = 0;
				}
				Vector3 tmpToPos = this.m_ToPos[this.m_RunPoint];
				// Every aim in this class raises the target by 10 on y before LookAt.
				tmpToPos.y += 10f;
				this.gameObject.transform.LookAt(tmpToPos);
				// The next leg starts from the actual position, which can be slightly short of the
				// old target because the last lerp ran with m_Timer at or below 1.
				this.m_FromPos = this.gameObject.transform.localPosition;
				this.m_Timer = 0f;
			}
		}

		// 錠前が外れた
		if (this.m_OnUnLockRun)
		{
			// The unlock trip uses the same 0.5 rate, so it also lasts 2 s.
			this.m_Timer += Time.deltaTime * 0.5f;
			if (this.m_Timer <= 1f)
			{
				this.gameObject.transform.localPosition =
					Vector3.Lerp(this.m_FromPos, this.m_StartPos, this.m_Timer);
			}
			else
			{
				// Clearing the flag first makes this completion block run only once.
				this.m_OnUnLockRun = false;

				this.gameObject.transform.Find(
					"F3_hashiru_tansu").SendMessage("StopTansuSound");
				// Snapping to m_StartPos removes any remainder the last lerp left, and the
				// rotation is reset to m_StartRotate.
				this.gameObject.transform.localPosition = this.m_StartPos;
				this.gameObject.transform.localRotation = Quaternion.Euler(this.m_StartRotate);
				Animator anime = this.gameObject.GetComponent<Animator>();
				anime.SetBool("Run", false);

				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 440);
			}
		}
	}

	/// <summary>
	/// ボタンタップ
	/// </summary>
	public void OnTapButton()
	{
		// Taps are ignored while SAVE_TAIMATSU_FIRE is OFF.
		if (ApplicationController.eventInfo[Const.EventInfo.SAVE_TAIMATSU_FIRE] == Const.EventInfo.OFF)
		{
			return;
		}

		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			// The first run can only start on screen 440. The event is saved before StartRun, so
			// later taps take the else branch.
			if (ApplicationController.nowScreenNo != 440)
			{
				return;
			}

			// 走る箪笥坂 マジックは使っていない状態
			ApplicationController.SaveEventInfoProc((int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU);

			this.gameObject.transform.Find(
				"F3_hashiru_tansu").SendMessage("PlayTansuSound");
			StartRun();
		}
		else
		{
			// Once F3_POS3_HASHIRU_TANSU is set, a tap sends OnScreenButton 443 unless the unlock
			// trip is still running. Before that, the board is shown only when TOKI is selectable.
			if (ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] != Const.EventInfo.OFF)
			{
				// 走る箪笥はすでに制御出来るようになっている
				if (this.m_OnUnLockRun)
				{
					return;
				}

				// 錠前が外れた
				GameObject.FindWithTag("PanelWall").SendMessage("OnScreenButton", 443);
			}
			else
			{
				if (ApplicationController.selectMagic[Const.Magic.TOKI])
				{
					// 止まる魔法が使用可能状態
					GameObject.FindWithTag("UIController").SendMessage("DispShikakeHashiruTansuBoard");
				}
			}
		}
	}

	/// <summary>
	/// 動き:開始
	/// </summary>
	private void StartRun()
	{
		// The first leg runs from wherever the object stands to m_ToPos[0], because m_FromPos is
		// the current position.
		Animator anime = this.gameObject.GetComponent<Animator>();
		anime.SetBool("Run", true);

		this.m_RunPoint = 0;
		Vector3 tmpToPos = this.m_ToPos[this.m_RunPoint];
		tmpToPos.y += 10f;
		this.gameObject.transform.LookAt(tmpToPos);
		this.m_FromPos = this.gameObject.transform.localPosition;
		this.m_Timer = 0f;

		this.m_OnRun = true;
	}

	/// <summary>
	/// 動き:終了
	/// </summary>
	private void StopRun()
	{
		// Only the flag is cleared; the position and the Animator's Run bool stay as they are.
		this.m_OnRun = false;
	}

	/// <summary>
	/// 錠前が外れた
	/// 動き:終了
	/// </summary>
	private void UnLockMagic()
	{
		this.m_OnRun = false;

		// The unlock trip always starts at point 3, whatever point the loop had reached, and faces
		// m_StartPos.
		this.gameObject.transform.localPosition = this.m_ToPos[3];
		Vector3 tmpToPos = this.m_StartPos;
		tmpToPos.y += 10f;
		this.gameObject.transform.LookAt(tmpToPos);
		this.m_FromPos = this.gameObject.transform.localPosition;
		this.m_Timer = 0f;

		this.m_OnUnLockRun = true;

		// サウンド開始
		this.gameObject.transform.Find(
			"F3_hashiru_tansu").SendMessage("PlayTansuSound");
	}

	/// <summary>
	/// 動き:ロボットマジックで停止時
	/// </summary>
	private void StopRunSetPosition()
	{
		// This acts only after unlocking and while F3_POS3_HASHIRU_TANSU is OFF. It halts the loop
		// at point 0 without touching the Animator, and the Pos3 variant below uses point 2
		// instead.
		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON &&
		   ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			this.m_OnRun = false;

			this.gameObject.transform.localPosition = this.m_ToPos[0];
		}
	}

	/// <summary>
	/// 動き:ロボットマジックで停止時
	/// </summary>
	private void StopRunSetPositionPos3()
	{
		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON &&
		   ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			this.m_OnRun = false;

			this.gameObject.transform.localPosition = this.m_ToPos[2];
		}
	}

	/// <summary>
	/// 動き:ロボットマジック停止解除時
	/// </summary>
	private void StartRunSetPosition()
	{
		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON &&
		   ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			Animator anime = this.gameObject.GetComponent<Animator>();
			anime.SetBool("Run", true);

			// With no set to 0, the object is placed at point 0 and m_RunPoint becomes 1, so it
			// aims at point 1; the wrap check would only matter if no were 3.
			int no = 0;
			this.gameObject.transform.localPosition = this.m_ToPos[no];
			this.m_RunPoint = no + 1;
			if (this.m_RunPoint > 3)
			{
				this.m_RunPoint = 0;
			}
			Vector3 tmpToPos = this.m_ToPos[this.m_RunPoint];
			tmpToPos.y += 10f;
			this.gameObject.transform.LookAt(tmpToPos);
			this.m_FromPos = this.gameObject.transform.localPosition;

			// 箪笥は静止画面では動かない
			if (CheckNotRunScreen())
			{
				return;
			}

			// Position and aim are already set before these checks, so on a still screen or during
			// a hint the object is repositioned, but m_OnRun stays false and m_Timer is left
			// unchanged.
			if (ApplicationController.onHint)
			{
				// ヒントで使われているときは動かない
				return;
			}

			this.m_Timer = 0f;

			this.m_OnRun = true;
		}
	}

	/// <summary>
	/// 動き:ロボットマジック停止解除時
	/// </summary>
	private void StartRunSetPositionPos3()
	{
		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.ON &&
		   ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			Animator anime = this.gameObject.GetComponent<Animator>();
			anime.SetBool("Run", true);

			this.gameObject.transform.localPosition = this.m_ToPos[2];
			// This variant places the object at point 2 and sets m_RunPoint to 3 directly, so no
			// wrap check is needed.
			this.m_RunPoint = 3;
			Vector3 tmpToPos = this.m_ToPos[this.m_RunPoint];
			tmpToPos.y += 10f;
			this.gameObject.transform.LookAt(tmpToPos);
			this.m_FromPos = this.gameObject.transform.localPosition;

			// 箪笥は静止画面では動かない
			if (CheckNotRunScreen())
			{
				return;
			}

			if (ApplicationController.onHint)
			{
				// ヒントで使われているときは動かない
				return;
			}

			this.m_Timer = 0f;

			this.m_OnRun = true;
		}
	}

	/// <summary>
	/// 静止画面チェック
	/// 箪笥は静止画面では動かない
	/// </summary>
	private bool CheckNotRunScreen()
	{
		// Returns true only for this fixed list of screen numbers; every other screen, including
		// 440, lets the object run.
		if (ApplicationController.nowScreenNo == 410 ||
			ApplicationController.nowScreenNo == 415 ||
			ApplicationController.nowScreenNo == 416 ||
			ApplicationController.nowScreenNo == 441 ||
			ApplicationController.nowScreenNo == 470 ||
			ApplicationController.nowScreenNo == 471 ||
			ApplicationController.nowScreenNo == 472 ||
			ApplicationController.nowScreenNo == 473 ||
			ApplicationController.nowScreenNo == 474 ||
			ApplicationController.nowScreenNo == 480 ||
			ApplicationController.nowScreenNo == 485 ||
			ApplicationController.nowScreenNo == 486 ||
			ApplicationController.nowScreenNo == 421)
		{
			// 静止画面なので動かさない
			return true;
		}

		return false;
	}

	/// <summary>
	/// 箪笥の止める場所を調整する
	/// CWA21-P55J-01
	/// </summary>
	private void AdjustPos()
	{
		// Does nothing unless the run is unlocked and F3_POS3_HASHIRU_TANSU is still OFF. Each of
		// the three checks below tests the current local x and z against a box.
		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.UNLOCK_HASHIRU_TANSU] == Const.EventInfo.OFF)
		{
			// 走る箪笥未クリア
			return;
		}

		if (ApplicationController.eventInfo[(int)Const.EventInfoKind.F3_POS3_HASHIRU_TANSU] == Const.EventInfo.ON)
		{
			return;
		}

		// ロボットマジック画面で画像の座標から止める場所を計算しているので
		// iPhone X や iPad で止まる位置が異なってしまう。
		// これを補正する関数。

		// ロボットマジックで止める箪笥の場所
		if ((this.gameObject.transform.localPosition.x < -2.2337f) &&
			(this.gameObject.transform.localPosition.x > -2.2382f) &&
			(this.gameObject.transform.localPosition.z < 2.736f) &&
			(this.gameObject.transform.localPosition.z > 1.7525f))
		{
			// 止まる位置を調整する
			this.m_Timer = 0.33f;
			// A match resets m_Timer to a fixed fraction of the current leg and reapplies the
			// lerp. For example, 0.33 puts the object a third of the way from m_FromPos to
			// m_ToPos[m_RunPoint]. If m_OnRun is still set, Update continues the leg from there.
			this.gameObject.transform.localPosition =
				Vector3.Lerp(this.m_FromPos, this.m_ToPos[this.m_RunPoint], this.m_Timer);

			return;
		}

		// ロボットマジックで止める箪笥の場所
		if ((this.gameObject.transform.localPosition.x < -1.4922f) &&
			(this.gameObject.transform.localPosition.x > -2.202f) &&
			(this.gameObject.transform.localPosition.z < -1.8641f) &&
			(this.gameObject.transform.localPosition.z > -1.8851f))
		{
			// 止まる位置を調整する
			this.m_Timer = 0.25f;
			// The earlier box returns after adjusting, so only the first matching box applies;
			// this one uses 0.25 of the leg.
			this.gameObject.transform.localPosition =
				Vector3.Lerp(this.m_FromPos, this.m_ToPos[this.m_RunPoint], this.m_Timer);

			return;
		}

		// ロボットマジックで止める箪笥の場所
		if ((this.gameObject.transform.localPosition.x < 1.5234f) &&
			(this.gameObject.transform.localPosition.x > 1.5217f) &&
			(this.gameObject.transform.localPosition.z < -1.3848f) &&
			(this.gameObject.transform.localPosition.z > -1.8483f))
		{
			// 止まる位置を調整する
			this.m_Timer = 0.16f;
			// The last box uses 0.16 of the leg, and if no box matches, position and timer are
			// left untouched.
			this.gameObject.transform.localPosition =
				Vector3.Lerp(this.m_FromPos, this.m_ToPos[this.m_RunPoint], this.m_Timer);
		}
	}

}
