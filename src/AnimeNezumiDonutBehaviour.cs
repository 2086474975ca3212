/*
 * Lets the Floor2F mouse carry the donut during a Timeline clip. OnGraphStart caches the mouse's
 * Armature/Root/Body bone and set_item_donut under the RoomController-tagged object. Clip play
 * parents the donut to that bone, and pause returns it under Floor2F.
 */
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// アニメーション
/// ネズミ「ドーナツ」ビヘイビアクラス
/// CWA21-P69J-07
/// </summary>
public class AnimeNezumiDonutBehaviour : PlayableBehaviour
{
	/// <summary>
	/// Setting transform.parent keeps the world position, so the donut does not jump when it is
	/// attached and then moves with the bone.
	/// </summary>
	private Transform m_NezumiBodyTransform;
	private GameObject m_DonutObj;

	// グラフ開始
	public override void OnGraphStart(Playable playable)
	{
		// Both references are found once per graph start, and the play and pause callbacks depend
		// on them being set.
		this.m_NezumiBodyTransform = GameObject.FindWithTag(
			"RoomController").transform.Find("Floor2F/F2_nezumi").Find(
				"Armature/Root/Body");
		this.m_DonutObj = GameObject.FindWithTag(
			"RoomController").transform.Find("Floor2F/set_item_donut").gameObject;
	}

	// グラフ停止
	public override void OnGraphStop(Playable playable)
	{
	}

	// プレイ時に呼ばれます
	public override void OnBehaviourPlay(Playable playable, FrameData info)
	{
		// ネズミに持たせる
		this.m_DonutObj.transform.parent = this.m_NezumiBodyTransform;
	}

	// 一時停止時に呼ばれます
	public override void OnBehaviourPause(Playable playable, FrameData info)
	{
		// 持っているのを止める
		this.m_DonutObj.transform.parent =
			GameObject.FindWithTag("RoomController").transform.Find("Floor2F");
	}

	// 実行開始時に呼ばれます
	public override void PrepareFrame(Playable playable, FrameData info)
	{
	}
}
