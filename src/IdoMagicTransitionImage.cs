/*
 * Plays a two-phase shader transition by driving the _Progress float of this Image's material.
 * DispTransition ramps it from 1 down to 0 over one second. After a 0.5 s coroutine pause, Update
 * ramps it from 0 up to 1 in half a second and then deactivates the object. Both phases share
 * m_Timer and are selected by their flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 移動の魔法のトランジション画像
/// </summary>
public class IdoMagicTransitionImage : MonoBehaviour {
	
	private Material m_TransitionMaterial;		// トランジション用マテリアル
	private bool m_OnDispTransition;			// 画面遷移を開始するか
	private bool m_OnUnDispTransition;			// 画面遷移を解除するか
	private float m_Timer;						// 時間


	/// <summary>
	/// 起動時処理
	/// </summary>
	void OnEnable () {
		// The material is fetched on enable, so DispTransition must not run before OnEnable.
		m_TransitionMaterial = gameObject.GetComponent<Image>().material;
	}

	/// <summary>
	/// フレーム毎処理
	/// </summary>
	void Update () {
		if( m_OnDispTransition ){
			m_Timer += Time.deltaTime;

			if( m_Timer >= 1.0f ){
				m_OnDispTransition = false;
				StartCoroutine( UnDispTransition() );
			}else{
				m_TransitionMaterial.SetFloat( "_Progress", 1.0f - m_Timer );
			}
		}

		if( m_OnUnDispTransition ){
			// Double rate: after 0.25 s _Progress is 0.5, and the phase ends after about 0.5 s.
			m_Timer += Time.deltaTime * 2.0f;

			if( m_Timer >= 1.0f ){
				m_OnUnDispTransition = false;
				gameObject.SetActive( false );
			}else{
				m_TransitionMaterial.SetFloat( "_Progress", m_Timer );
			}
		}
	}

	/// <summary>
	/// トランジション表示
	/// </summary>
	void DispTransition () {
		m_TransitionMaterial.SetFloat( "_Progress", 1.0f );
		m_Timer = 0.0f;
		m_OnDispTransition = true;
	}

	/// <summary>
	/// トランジション非表示
	/// </summary>
	IEnumerator UnDispTransition () {
		yield return new WaitForSeconds( 0.5f );

		m_TransitionMaterial.SetFloat( "_Progress", 0.0f );
		m_Timer = 0.0f;
		m_OnUnDispTransition = true;
	}
}
