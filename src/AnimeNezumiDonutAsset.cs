using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// アニメーション
/// ネズミ「ドーナツ」アセットクラス
/// CWA21-P69J-07
/// </summary>
[System.Serializable]
public class AnimeNezumiDonutAsset : PlayableAsset
{
	/// <summary>
	/// プレイヤブル作成
	/// </summary>
	/// <param name="graph">プレイケーブルグラフ</param>
	/// <param name="go">ゲームオブジェクト</param>
	/// <returns>プレイケーブル</returns>
	public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
	{
		// Each clip instance gets a fresh behaviour, so its cached transforms belong to one graph
		// only.
		var behaviour = new AnimeNezumiDonutBehaviour();
		return ScriptPlayable<AnimeNezumiDonutBehaviour>.Create(graph, behaviour);
	}
}
