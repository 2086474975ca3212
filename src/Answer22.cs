/*
 * Answer walk-through for the book and gears puzzle. BackUpGameObjectState creates a book and
 * three gears from Resources, SetObjectState moves gears into slots page by page, and page 7 asks
 * ItemController to show the gear-part item. RestoreGameObject destroys everything that was
 * created. The SLOT and HAGURUMA constants index HAGURUMA_POS and m_HagurumaObj.
 */
using UnityEngine;

public class Answer22 : AnswerBase {
	//***************変数宣言*********************
	private GameObject m_BookObj;
	private const int SLOT1=0;
	private const int SLOT2=1;
	private const int SLOT3=2;
	private const int SLOT4=3;
	private const int HAGURUMA1=0;
	private const int HAGURUMA2=1;
	private const int HAGURUMA3=2;
	private const int HAGURUMA4=3;
	/// <summary>
	/// Only indexes 0 to 2 are filled, so only HAGURUMA1 to HAGURUMA3 may be passed to
	/// SetSlotHaguruma.
	/// </summary>
	private GameObject[] m_HagurumaObj=new GameObject[4];
	private readonly Vector3[] HAGURUMA_POS=new Vector3[]{
		new Vector3(-0.1063f, -7.8561f, 1.887f),			//SLOT1
		new Vector3(0.1427f, -8.0823f, 1.887f),				//SLOT2
		new Vector3(-0.1281f, -8.0842f, 1.887f),			//SLOT3
		new Vector3(0.097f, -7.6944f, 1.887f),				//SLOT4
	};
	//***************メソッド宣言*****************
	//ゲームオブジェクトステート退避
	protected override void BackUpGameObjectState()
	{
		m_BookObj=(GameObject)Object.Instantiate(
			Resources.Load("Original/ShikakeBookOfTime"));
		// The object has no parent, so its local position is its world position.
		m_BookObj.transform.localPosition=new Vector3(-0.365f, -7.888f, 1.948f);
		m_BookObj.transform.localRotation=Quaternion.Euler(new Vector3(0f,180f,0f));
		m_BookObj.transform.localScale=new Vector3(1.2f,1.2f,1.2f);

		m_HagurumaObj[HAGURUMA1]=(GameObject)Object.Instantiate(
			Resources.Load("Original/ShikakeBookOfTimeHaguruma1"));
		m_HagurumaObj[HAGURUMA2]=(GameObject)Object.Instantiate(
			Resources.Load("Original/ShikakeBookOfTimeHaguruma2"));
		m_HagurumaObj[HAGURUMA3]=(GameObject)Object.Instantiate(
			Resources.Load("Original/ShikakeBookOfTimeHaguruma3"));
	}

	/// <summary>
	/// Example: SetSlotHaguruma(SLOT2,HAGURUMA1) puts gear 1 at (0.1427, -8.0823, 1.887) and gives
	/// it the book's rotation and scale.
	/// </summary>
	void SetSlotHaguruma(int _slot,int _haguruma)
	{
		m_HagurumaObj[_haguruma].transform.localPosition=HAGURUMA_POS[_slot];
		m_HagurumaObj[_haguruma].transform.localRotation=Quaternion.Euler(new Vector3(0f,180f,0f));
		m_HagurumaObj[_haguruma].transform.localScale=new Vector3(1.2f,1.2f,1.2f);
	}

	//ゲームオブジェクトステート設定
	protected override void SetObjectState()
	{
		switch(m_PageNo + 1){
		// Page 1 sets the starting layout: gear 1 in slot 2, gear 2 in slot 3 and gear 3 in slot
		// 4.
		case 1:
			SetSlotHaguruma(SLOT2,HAGURUMA1);
			SetSlotHaguruma(SLOT3,HAGURUMA2);
			SetSlotHaguruma(SLOT4,HAGURUMA3);
			break;
		case 2:
			SetSlotHaguruma(SLOT1,HAGURUMA1);
			break;
		// Pages 3 and 5 put a gear back in its page 1 slot, so paging back from 4 or 6 undoes that
		// page's move; by page 6 gears 1 to 3 sit in slots 1 to 3.
		case 3:
			SetSlotHaguruma(SLOT3,HAGURUMA2);
			break;
		case 4:
			SetSlotHaguruma(SLOT2,HAGURUMA2);
			break;
		case 5:
			SetSlotHaguruma(SLOT4,HAGURUMA3);
			break;
		case 6:
			SetSlotHaguruma(SLOT3,HAGURUMA3);
			break;
		case 7:
			//歯車パーツ
			DispHintItemInfo hintItemInfo=new DispHintItemInfo(Const.Item.HAGURUMA_PARTS,
				new Vector3(-0.0321f,-0.0527f,0.0f),new Vector3(0f,0f,0f),new Vector3(0.7f,0.7f,0.7f));
			// The item's position, rotation and scale travel in hintItemInfo.
			GameObject.FindWithTag("ItemController").SendMessage("DispHintItem",hintItemInfo);
			break;
		}
	}

	//ゲームオブジェクト復帰
	protected override void RestoreGameObject()
	{
		// Destroys every object that BackUpGameObjectState created; no gear placement is kept.
		Object.Destroy(m_BookObj);
		Object.Destroy(m_HagurumaObj[HAGURUMA1]);
		Object.Destroy(m_HagurumaObj[HAGURUMA2]);
		Object.Destroy(m_HagurumaObj[HAGURUMA3]);
	}
}
