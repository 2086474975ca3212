/*
 * Pages through five how-to-play panels with left and right buttons that wrap around, and closes
 * by destroying itself. Each button plays a punch tween first and acts in its OnComplete, with
 * m_OnButton blocking other taps until then.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// タイトルの遊び方のメインスクリプト
/// </summary>
public class HowToPlayBoard : MonoBehaviour {

	public GameObject	m_Page1Obj;
	public GameObject	m_Page2Obj;
	public GameObject	m_Page3Obj;
	public GameObject	m_Page4Obj;
	public GameObject	m_Page5Obj;
	public GameObject	m_LeftButtonObj;
	public GameObject	m_RightButtonObj;
	public GameObject	m_LeftButtonImageObj;
	public GameObject	m_RightButtonImageObj;
	public GameObject 	m_CloseImageObj;

	private int			m_PageNo;
	/// <summary>
	/// Filled in Start from the five inspector fields, with index 0 holding m_Page1Obj.
	/// </summary>
	private GameObject[]m_PageObjTable = new GameObject[5];
	private bool		m_OnButton;

	/// <summary>
	/// Start関数
	/// </summary>
	void Start () {

		// Aspect比が3:4の場合の位置調整
		if( ApplicationController.onAspect34 == true ){
			m_LeftButtonObj.transform.localPosition = new Vector3( -310.0f, -340.0f, 0.0f );
			m_RightButtonObj.transform.localPosition = new Vector3( 310.0f, -340.0f, 0.0f );
		}

		//PageNo 初期化
		m_PageNo = 0;

		//GameObject 登録
		m_PageObjTable[0] = m_Page1Obj;
		m_PageObjTable[1] = m_Page2Obj;
		m_PageObjTable[2] = m_Page3Obj;
		m_PageObjTable[3] = m_Page4Obj;
		m_PageObjTable[4] = m_Page5Obj;
	}

	/// <summary>
	/// LeftButton押下時の挙動
	/// </summary>
	public void OnLeftButton(){

		if( m_OnButton == true ){
			return;
		}

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		m_OnButton = true;

		// ボタン演出開始
		m_LeftButtonImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.1f, 1, 0f).OnComplete (() => {
			m_PageObjTable[m_PageNo].SetActive( false );

			m_PageNo--;

			// Wraps, so Left from index 0 goes to 4.
			if( m_PageNo < 0 ){
				m_PageNo = 4;
			}

			m_PageObjTable[m_PageNo].SetActive( true );
			m_OnButton = false;
		});
	}

	/// <summary>
	/// RightButton押下時の挙動
	/// </summary>
	public void OnRightButton(){

		if( m_OnButton == true ){
			return;
		}

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		m_OnButton = true;

		// ボタン演出開始
		m_RightButtonImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.1f, 1, 0f).OnComplete (() => {
			m_PageObjTable[m_PageNo].SetActive( false );

			m_PageNo++;

			// Wraps, so Right from index 4 goes to 0.
			if( m_PageNo > 4 ){
				m_PageNo = 0;
			}

			m_PageObjTable[m_PageNo].SetActive( true );
			m_OnButton = false;
		});	
	}

	/// <summary>
	/// Close押下時の挙動
	/// </summary>
	public void OnCloseButton(){

		if( m_OnButton == true ){
			return;
		}

		//　システムボタン押下音を再生
		GameObject.FindWithTag( "AudioMixerController" ).SendMessage("PlaySystemButtonTapSound");

		// Never cleared, since the board is destroyed when the 0.2 s close tween completes.
		m_OnButton = true;

		// ボタン演出開始
		m_CloseImageObj.transform.DOPunchScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.2f, 1, 0f).OnComplete (() => {
			Destroy (transform.gameObject);
		});
	}
}
