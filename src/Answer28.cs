/*
 * Answer walk-through that moves existing scene objects instead of creating any. Pages 2, 4 and 6
 * set the three dials on the Floor4F drawer, each page turning one more dial, and page 5 swings
 * F5_nezumiDoor open. All other pages change nothing. RestoreGameObject is empty, so the poses set
 * here remain after the walk-through.
 */
using UnityEngine;

public class Answer28 : AnswerBase {
	//***************メソッド宣言*****************
	//ゲームオブジェクトステート退避
	protected override void BackUpGameObjectState()
	{
	}

	//ゲームオブジェクトステート設定
	protected override void SetObjectState()
	{
		// The objects are looked up by path on each visit; Transform.Find returns null for a
		// missing path, and reading .gameObject from it would then throw.
		switch(m_PageNo + 1){
		case 2:
			GameObject dial1Obj1=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial1").gameObject;
			GameObject dial2Obj1=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial2").gameObject;
			GameObject dial3Obj1=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial3").gameObject;

			// Page 2: dial 1 at 270 degrees about x, dials 2 and 3 at 0.
			dial1Obj1.transform.localRotation=Quaternion.Euler(
				new Vector3(270,0,0));
			dial2Obj1.transform.localRotation=Quaternion.Euler(
				new Vector3(0,0,0));
			dial3Obj1.transform.localRotation=Quaternion.Euler(
				new Vector3(0,0,0));
			break;
		case 4:
			GameObject dial1Obj2=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial1").gameObject;
			GameObject dial2Obj2=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial2").gameObject;
			GameObject dial3Obj2=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial3").gameObject;

			dial1Obj2.transform.localRotation=Quaternion.Euler(
				new Vector3(270,0,0));
			// Page 4 keeps dial 1 and turns dial 2 to 180, so the dials read 270, 180, 0.
			dial2Obj2.transform.localRotation=Quaternion.Euler(
				new Vector3(180,0,0));
			dial3Obj2.transform.localRotation=Quaternion.Euler(
				new Vector3(0,0,0));
			break;
		case 5:
			GameObject nezumiDoorObj=GameObject.FindWithTag("RoomController").
				transform.Find("Floor5F/F5_nezumiDoor").gameObject;
			
			// Turns the door 120 degrees about its local y axis.
			nezumiDoorObj.transform.localRotation=Quaternion.Euler(new Vector3(0,120,0));
			break;
		case 6:
			GameObject dial1Obj3=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial1").gameObject;
			GameObject dial2Obj3=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial2").gameObject;
			GameObject dial3Obj3=GameObject.FindWithTag("RoomController").
				transform.Find("Floor4F/F4_eraso_tansu_hirakiR/F4_eraso_tansu_dial3").gameObject;

			dial1Obj3.transform.localRotation=Quaternion.Euler(
				new Vector3(270,0,0));
			dial2Obj3.transform.localRotation=Quaternion.Euler(
				new Vector3(180,0,0));
			// Page 6 completes the setting: 270, 180, 180.
			dial3Obj3.transform.localRotation=Quaternion.Euler(
				new Vector3(180,0,0));
			break;
		}
	}

	//ゲームオブジェクト復帰
	protected override void RestoreGameObject()
	{
	}
}
