/*
 * Moves this image to m_ToPos after a 0.8 s pause, shrinking it to 0.6x over 0.8 s. On arrival it
 * sends SetMagicButtonSprite to the MagicButton-tagged object and PlayMagicOboetaSound to the
 * AudioMixerController-tagged object. It then spawns EFF_GetMagic from the Effect pool at m_EffPos
 * and destroys itself.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections;
using UnityEngine;

/// <summary>
/// エフェクト用画像アニメーション
/// CWA21-P67J-02
/// </summary>
public class AnimeMagicWandImage : MonoBehaviour
{
	// エフェクト位置
	private Vector3 m_ToPos;
	private Vector3 m_EffPos;

	/// <summary>
	/// 有効化
	/// </summary>
	private void OnEnable()
	{
		if (ApplicationController.onAspect919)
		{
			// iPhone X
			m_ToPos = new Vector3(262.5f, -429.2f, 0f);
			m_EffPos = new Vector3(0.382f, -8.622f, 1.1312f);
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
		// The image is held still here for 0.8 s, and there is no rise-and-grow stage before the
		// move, unlike the other pickup images.
		yield return new WaitForSeconds(0.8f);
		var sq = DOTween.Sequence()
			.Append(gameObject.transform.DOLocalMove(m_ToPos, 0.8f)
			.OnComplete(() =>
			{
				// マジックボタンをマジックワンド表示に変える
				GameObject.FindWithTag("MagicButton").SendMessage(
					"SetMagicButtonSprite");

				// ワンドゲットOBJでサウンド再生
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
