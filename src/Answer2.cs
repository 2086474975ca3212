/*
 * Walk-through for four turning pieces under FloorRF. BackUpGameObjectState finds the four
 * objects, SetObjectState poses them for the current page, and RestoreGameObject puts every piece
 * back to its saved rotation. The pages come in pairs: pages 1, 3, 5 and 7 reset one piece to its
 * saved rotation, and the page after each one turns that piece to its target angle.
 */
using UnityEngine;

public class Answer2 : AnswerBase {
	//***************変数宣言*********************
	private GameObject m_WandDaizaShikake1Obj;
	private GameObject m_WandDaizaShikake2Obj;
	private GameObject m_WandDaizaShikake3Obj;
	private GameObject m_WandDaizaShikake4Obj;
	private Quaternion m_WandDaizaShikake1RotateBK;
	private Quaternion m_WandDaizaShikake2RotateBK;
	private Quaternion m_WandDaizaShikake3RotateBK;
	private Quaternion m_WandDaizaShikake4RotateBK;
	/// <summary>
	/// The rotations are captured only the first time page 1 is shown, so going back to page 1 does
	/// not save a pose that was already turned.
	/// </summary>
	private bool m_OnFirst=false;
	//***************メソッド宣言*****************
	//ゲームオブジェクトステート退避
	protected override void BackUpGameObjectState()
	{
		m_WandDaizaShikake1Obj=GameObject.FindWithTag("RoomController").
			transform.Find("FloorRF/RF_wand_daiza_shikake1").gameObject;
		m_WandDaizaShikake2Obj=GameObject.FindWithTag("RoomController").
			transform.Find("FloorRF/RF_wand_daiza_shikake2").gameObject;
		m_WandDaizaShikake3Obj=GameObject.FindWithTag("RoomController").
			transform.Find("FloorRF/RF_wand_daiza_shikake3").gameObject;
		m_WandDaizaShikake4Obj=GameObject.FindWithTag("RoomController").
			transform.Find("FloorRF/RF_wand_daiza_shikake4").gameObject;
	}
	
	//ゲームオブジェクトステート設定
	protected override void SetObjectState()
	{
		// The cases count pages from one, so m_PageNo 0 is case 1.
		switch(m_PageNo + 1){
		case 1:
			if(m_OnFirst==false){
				m_OnFirst=true;
				m_WandDaizaShikake1RotateBK=m_WandDaizaShikake1Obj.transform.localRotation;
				m_WandDaizaShikake2RotateBK=m_WandDaizaShikake2Obj.transform.localRotation;
				m_WandDaizaShikake3RotateBK=m_WandDaizaShikake3Obj.transform.localRotation;
				m_WandDaizaShikake4RotateBK=m_WandDaizaShikake4Obj.transform.localRotation;
			}

			// Page 1 resets only piece 1; pieces 2 to 4 keep whatever pose they already had.
			m_WandDaizaShikake1Obj.transform.localRotation=m_WandDaizaShikake1RotateBK;
			break;
		case 2:
			// Example: page 2 turns piece 1 to 135 degrees about its local x axis, and paging back
			// to 1 restores the saved rotation.
			m_WandDaizaShikake1Obj.transform.localRotation=Quaternion.Euler(135f, 0, 0);
			break;
		case 3:
			m_WandDaizaShikake2Obj.transform.localRotation=m_WandDaizaShikake2RotateBK;
			break;
		case 4:
			m_WandDaizaShikake2Obj.transform.localRotation=Quaternion.Euler(-90f, 0, 0);
			break;
		case 5:
			m_WandDaizaShikake3Obj.transform.localRotation=m_WandDaizaShikake3RotateBK;
			break;
		case 6:
			m_WandDaizaShikake3Obj.transform.localRotation=Quaternion.Euler(45f, 0, 0);
			break;
		case 7:
			m_WandDaizaShikake4Obj.transform.localRotation=m_WandDaizaShikake4RotateBK;
			break;
		case 8:
			m_WandDaizaShikake4Obj.transform.localRotation=Quaternion.Euler(180f, 0, 0);
			break;
		}
	}
	
	//ゲームオブジェクト復帰
	protected override void RestoreGameObject()
	{
		// Restores all four pieces, including those whose pages were never reached.
		m_WandDaizaShikake1Obj.transform.localRotation=m_WandDaizaShikake1RotateBK;
		m_WandDaizaShikake2Obj.transform.localRotation=m_WandDaizaShikake2RotateBK;
		m_WandDaizaShikake3Obj.transform.localRotation=m_WandDaizaShikake3RotateBK;
		m_WandDaizaShikake4Obj.transform.localRotation=m_WandDaizaShikake4RotateBK;
	}
}
