/*
 * On a PlayKnockSound message, plays the AudioSource cached in Awake, but only when nowScreenNo is
 * 470, 471 or 472. On any other screen the call does nothing.
 */
using UnityEngine;

/// <summary>
/// ピクシーコントローラー
/// </summary>
public class Pixie : MonoBehaviour {
	
	private AudioSource m_AudioSource;		// オーディオソース


	/// <summary>
	/// 外部から参照出来るようにフィールドへのポインタをキャッシュする処理
	/// </summary>
	void Awake () {
		// オーディオソースのポインタを取得
		m_AudioSource = gameObject.GetComponent<AudioSource>();
	}

	/// <summary>
	/// スクリーンのドア付近にキャラが来たので、小窓のノックを鳴らす処理
	/// </summary>
	void PlayKnockSound () {
		if( ( ApplicationController.nowScreenNo == 470 ) ||
		    ( ApplicationController.nowScreenNo == 471 ) ||
		    ( ApplicationController.nowScreenNo == 472 ) ){
			m_AudioSource.Play();
		}
	}
}
