/*
 * Lets the Floor5F mouse carry the cheese during a Timeline clip. OnGraphStart caches the mouse's
 * Armature/Root/Body bone and set_item_cheese under the RoomController-tagged object. Clip play
 * then parents the cheese to that bone, and pause puts it back under Floor5F.
 */
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// アニメーション
/// ネズミ「チーズ」ビヘイビアクラス
/// CWA21-P69J-07
/// </summary>
public class AnimeNezumiCheeseBehaviour : PlayableBehaviour
{
	/// <summary>
	/// Assigning transform.parent keeps the world position, so the cheese stays where it is and
	/// then follows the bone's motion.
	/// </summary>
	private Transform m_NezumiBodyTransform;
	private GameObject m_CheeseObj;

	// グラフ開始
	public override void OnGraphStart(Playable playable)
	{
		// OnBehaviourPlay and OnBehaviourPause use these cached references, so the lookups must
		// succeed at graph start.
		this.m_NezumiBodyTransform = GameObject.FindWithTag(
			"RoomController").transform.Find("Floor5F/F5_nezumi").Find(
				"Armature/Root/Body");
		this.m_CheeseObj = GameObject.FindWithTag(
			"RoomController").transform.Find("Floor5F/set_item_cheese").gameObject;
	}

	// グラフ停止
	public override void OnGraphStop(Playable playable)
	{
	}

	// プレイ時に呼ばれます
	public override void OnBehaviourPlay(Playable playable, FrameData info)
	{
		// ネズミに持たせる
		this.m_CheeseObj.transform.parent = this.m_NezumiBodyTransform;
	}

	// 一時停止時に呼ばれます
	public override void OnBehaviourPause(Playable playable, FrameData info)
	{
		// 持っているのを止める
		this.m_CheeseObj.transform.parent = GameObject.FindWithTag(
			"RoomController").transform.Find("Floor5F");
	}

	// 実行開始時に呼ばれます
	public override void PrepareFrame(Playable playable, FrameData info)
	{
	}
}
