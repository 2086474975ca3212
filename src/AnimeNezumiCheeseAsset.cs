using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// アニメーション
/// ネズミ「チーズ」アセットクラス
/// CWA21-P69J-07
/// </summary>
[System.Serializable]
public class AnimeNezumiCheeseAsset : PlayableAsset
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
		var behaviour = new AnimeNezumiCheeseBehaviour();
		return ScriptPlayable<AnimeNezumiCheeseBehaviour>.Create(graph, behaviour);
	}
}
