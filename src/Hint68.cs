/*
 * BackUpGameObjectState caches the F5_kowareta_tansu_hikidashi object, and SetObjectState slides
 * it along local z: -3.8106 on page one and -3.068 on page two, a 0.7426 move with x and y
 * unchanged.
 */
using UnityEngine;

public class Hint68 : HintBase
{
    private GameObject m_KowaretaTansuHikidashiObj;


    protected override void BackUpGameObjectState()
	{
        m_KowaretaTansuHikidashiObj = GameObject.FindWithTag("RoomController").transform.Find("Floor5F/F5_kowareta_tansu_hikidashi").gameObject;
    }

	protected override void SetObjectState()
	{
        switch (m_PageNo + 1)
		{
			case 1:
                m_KowaretaTansuHikidashiObj.transform.localPosition = new Vector3(0f, 1.2275f, -3.8106f);
				break;

			case 2:
                m_KowaretaTansuHikidashiObj.transform.localPosition = new Vector3(0f, 1.2275f, -3.068f);
				break;
		}
	}

	protected override void RestoreGameObject()
	{

	}
}
