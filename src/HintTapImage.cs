/*
 * Blinks a tap marker by swapping m_TapImage between its on and off sprites every 0.7 seconds,
 * starting again from the off sprite each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ヒント画面のタップ画像の切替スクリプト
/// </summary>
public class HintTapImage : MonoBehaviour {

	// タップ画像のImage
	public Image		m_TapImage;		//　Image

	// タップ画像のスプライト
	public Sprite		m_TapSprite;	//　オン画像
	public Sprite		m_TapOffSprite;	//　オフ画像

	private float		m_Timer;
	private bool		m_OnTap;

	/// <summary>
	/// GameObjectが起動したときの処理
	/// </summary>
	void OnEnable () {

		m_Timer = 0.0f;
		m_TapImage.sprite = m_TapOffSprite;
		m_OnTap = false;

	}

	/// <summary>
	/// Update関数
	/// </summary>
	void Update () {
		m_Timer += Time.deltaTime;

		if( m_Timer >= 0.7f ){
			if( m_OnTap == true ){
				m_TapImage.sprite = m_TapOffSprite;
			}else{
				m_TapImage.sprite = m_TapSprite;
			}

			m_OnTap = !m_OnTap;

			// Reset to zero rather than reduced by 0.7, so time left over past the threshold is
			// dropped.
			m_Timer = 0;
		}
	}
}
