/*
 * First how-to-play page: on enable it runs the base layout and language setup, then blinks
 * m_TapImage between its off and on sprites every 0.7 seconds, starting from off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルの遊び方のPages1画面のスクリプト
/// </summary>
public class HowToPlayPage1 : HowToPlayPage {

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
	protected override void OnEnable () {

		base.OnEnable();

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

			// Leftover time past 0.7 s is dropped, not carried over.
			m_Timer = 0;
		}
	}
}
