using DG.Tweening;
using System.Linq;
using UnityEngine;
using Const;

/// <summary>
/// 画面内配置(Screen415)スクリプト
/// </summary>
public class Screen415 : ScreenController
{
	private GameObject m_HashiruTansuObj;

	/// <summary>
	/// The dial's last four stops, oldest first (0 to 3: 0°, 90°, 180°, 270° about Z), and the
	/// turns Answer61 shows: 180°, 90°, -90°, 180°.
	/// </summary>
	private int[] m_DialKaiten = new int[4];
	private readonly int[] m_DialSeikai = { 2, 1, 3, 2 };

	/// <summary>
	/// 初期処理
	/// iTweenで移動完了したときにDOTweenで移動するためStart時に移動処理を挿入しています
	/// </summary>
	protected override void Start()
	{
		// Outside hint mode, the running chest stays stopped at position 3 while this screen is
		// shown.
		if (ApplicationController.onHint == false)
		{
			m_HashiruTansuObj = GameObject.FindWithTag(Tag.HASHIRU_TANSU);
			m_HashiruTansuObj.SendMessage(Message.STOP_RUN_SET_POSITION_POS3);
		}

		base.Start();
	}

	/// <summary>
	/// ダイヤルボタン: turns the door's dial to stop _no. Once its last four turns are the answer's,
	/// the door opens (screen 416).
	/// </summary>
	public void OnDialButton(int _no)
	{
		// A move under way would ignore the screen of the opened door.
		if (ApplicationController.onMoveLock)
		{
			return;
		}

		// The angle is kept where FloorF3Controller.SetInitRoom reads it.
		RoomController.m_F3TobiraShikakeDialRotateBK = Quaternion.Euler(0f, 0f, _no * 90f);
		GameObject.FindWithTag(Tag.ROOM_CONTROLLER).transform.Find("Floor3F/F3_tobira/F3_tobira_shikake_dial").localRotation = RoomController.m_F3TobiraShikakeDialRotateBK;
		GameObject.FindWithTag(Tag.AUDIO_MIXER_CONTROLLER).SendMessage("PlayButtonTapSound");

		System.Array.Copy(m_DialKaiten, 1, m_DialKaiten, 0, m_DialKaiten.Length - 1);
		m_DialKaiten[m_DialKaiten.Length - 1] = _no;
		if (m_DialKaiten.SequenceEqual(m_DialSeikai))
		{
			GameObject.FindWithTag(Tag.PANEL_WALL).SendMessage(Message.ON_SCREEN_BUTTON, 416);
		}
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	private void OnDestroy()
	{
		// The null check skips the restart if no chest was found or it is already gone.
		if (ApplicationController.onHint == false)
		{
			if (m_HashiruTansuObj != null)
			{
				m_HashiruTansuObj.SendMessage(Message.START_RUN_SET_POSITION_POS3, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
