/*
 * Animates a pickup image in two stages when enabled. It rises to local (0, 60, 0) while scaling
 * to 3x over 0.8 s, then after a one-second wait a 0.8 s move to m_ToPos and a shrink to 0.6x are
 * added. When that move completes, it sends PlayMagicOboetaSound to the
 * AudioMixerController-tagged object, spawns EFF_GetMagic from the Effect pool at m_EffPos and
 * destroys itself.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections;
using UnityEngine;

/// <summary>
/// エフェクト用画像アニメーション
/// CWA21-P67J-03
/// </summary>
public class AnimeFireImage : MonoBehaviour
{
	// エフェクト位置
	private Vector3 m_ToPos;
	/// <summary>
	/// Both positions are filled in OnEnable before the coroutine starts, and the completion
	/// callback reads them at the end of the move.
	/// </summary>
	private Vector3 m_EffPos;

	/// <summary>
	/// 有効化
	/// </summary>
	private void OnEnable()
	{
		if (ApplicationController.onAspect919)
		{
			// iPhone X
			m_ToPos = new Vector3(264f, -420f, 0f);
			m_EffPos = new Vector3(0.382f, -8.614f, 1.1312f);
		}
		else
		{
			// iPad/iPhone6
			m_ToPos = new Vector3(262f, -370f, 0f);
			m_EffPos = new Vector3(0.458f, -8.667f, 1.1312f);
		}

		// アニメーション画像を移動する
		StartCoroutine(MoveImage());
	}

	/// <summary>
	/// アニメーション画像を移動する
	/// </summary>
	private IEnumerator MoveImage()
	{
		var sq = DOTween.Sequence()
			.Append(gameObject.transform.DOLocalMove(new Vector3(0f, 60f, 0), 0.8f))
			.Join(gameObject.transform.DOScale(new Vector3(3, 3, 3), 0.8f));
		// The one-second wait is about 0.2 s longer than the 0.8 s first stage, so the enlarged
		// image holds briefly before heading to m_ToPos.
		yield return new WaitForSeconds(1f);
		sq.Append(gameObject.transform.DOLocalMove(m_ToPos, 0.8f)
			.OnComplete(() =>
			{
				// マジックワンドゲットOBJでサウンド再生
				GameObject.FindWithTag("AudioMixerController").SendMessage("PlayMagicOboetaSound");

				// マジックゲットエフェクトを表示
				var effect = PoolManager.Pools["Effect"].prefabs["EFF_GetMagic"];
				PoolManager.Pools["Effect"].Spawn(effect,
					m_EffPos, Quaternion.Euler(-90f, 0f, 0f));

				// 画像消去
				Destroy(gameObject);
			}));
		sq.Join(gameObject.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.8f));
	}
}
