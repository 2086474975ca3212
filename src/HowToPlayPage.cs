/*
 * Base for the how-to-play pages: whenever a page is enabled, it moves the page mark on 3:4
 * screens and shows either the Arabic or the default localized object, hiding the other.
 */
using UnityEngine;

/// <summary>
/// タイトルの遊び方のベーススクリプト
/// </summary>
public class HowToPlayPage : MonoBehaviour {

	public GameObject	m_PageMarkObj;
	public GameObject	m_LocalizeObj;
	public GameObject	m_LocalizeARObj;

	/// <summary>
	/// GameObjectが起動したときの処理
	/// </summary>
	virtual protected void OnEnable(){

		// Aspect比が3:4の場合の位置調整
		if( ApplicationController.onAspect34 == true ){
			m_PageMarkObj.transform.localPosition = new Vector3( -340.0f, 390.0f, 0.0f );
		}

		if( ApplicationController.language == Const.Language.ARABIC ){
			m_LocalizeObj.SetActive( false );
			m_LocalizeARObj.SetActive( true );
		}else{
			m_LocalizeObj.SetActive( true );
			m_LocalizeARObj.SetActive( false );
		}

	}
}
