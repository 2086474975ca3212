/*
 * Shows an instantiated ShikakeBookOfRepair model on the second page and destroys it on the first
 * or third page and in RestoreGameObject, with m_BookObj keeping the instance between calls; the
 * null checks skip Destroy when no book was made.
 */
using UnityEngine;

public class Hint64 : HintBase
{
    private GameObject m_BookObj;


    protected override void BackUpGameObjectState()
	{

	}

	protected override void SetObjectState()
	{
		switch(m_PageNo + 1)
		{
			case 1:
            case 3:
                if (m_BookObj != null)
                {
                    Destroy(m_BookObj);
                }
                break;

			case 2:
                GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", true);

                // 修理ノート
                m_BookObj = Instantiate(Resources.Load("Original/ShikakeBookOfRepair")) as GameObject;
                // With no parent passed to Instantiate, these local values are world values.
                m_BookObj.transform.localPosition = new Vector3(0f, -8f, 2f);
                m_BookObj.transform.localRotation = Quaternion.Euler(new Vector3(-15f, 180f, 0f));
                m_BookObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;
		}
	}

	protected override void RestoreGameObject()
	{
        if (m_BookObj != null)
        {
            Destroy(m_BookObj);
        }
    }
}
