/*
 * Turns two dials under Floor3F on pages 2 and 4 by setting their local rotations; other pages
 * leave them as they were last set, and nothing is restored on close.
 */
using UnityEngine;

public class Answer43 : AnswerBase
{
	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 2:
		{
			GameObject _shikakeDialL = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_kabe_shikake_dialL").gameObject;       
			GameObject _shikakeDialR = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_kabe_shikake_dialR").gameObject;
			_shikakeDialL.transform.localRotation = Quaternion.Euler(new Vector3(180f, -22.417f, 0f));
			_shikakeDialR.transform.localRotation = Quaternion.Euler(new Vector3(0f, -22.417f, 0f));
			break;
		}
		case 4:
		{
			GameObject _shikakeDialL = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_kabe_shikake_dialL").gameObject;       
			GameObject _shikakeDialR = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_kabe_shikake_dialR").gameObject;
			_shikakeDialL.transform.localRotation = Quaternion.Euler(new Vector3(180f, -22.417f, 0f));
			// Only the right dial differs from page 2: its x angle goes from 0 to 90, while the
			// left dial stays at 180 and both keep y at -22.417.
			_shikakeDialR.transform.localRotation = Quaternion.Euler(new Vector3(90f, -22.417f, 0f));
			break;
		}
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
