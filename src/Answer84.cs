/*
 * On page 2, sends StopRunSetPosition to the object tagged HashiruTansu and places five Floor3F
 * objects, each found by its path, in a row.
 */
using UnityEngine;

public class Answer84 : AnswerBase
{
	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		case 2:
		{
			GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");
			GameObject _medama1 = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama1").gameObject;
			GameObject _medama2 = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama2").gameObject;
			GameObject _medama3 = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama3").gameObject;
			GameObject _medama4 = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama4").gameObject;
			GameObject _medama5 = GameObject.FindWithTag("RoomController").transform.Find("Floor3F/F3_medama5").gameObject;
			// All five share x and y and differ only in z. They are spaced about 0.207 apart in
			// the order 4, 1, 5, 3, 2; for example 0.4473 - 0.24 = 0.2073. Positions are not
			// restored on close.
			_medama1.transform.localPosition = new Vector3(-3.9702f, 1.6995f, 0.4473f);
			_medama2.transform.localPosition = new Vector3(-3.9702f, 1.6995f, 1.068f);
			_medama3.transform.localPosition = new Vector3(-3.9702f, 1.6995f, 0.8607f);
			_medama4.transform.localPosition = new Vector3(-3.9702f, 1.6995f, 0.24f);
			_medama5.transform.localPosition = new Vector3(-3.9702f, 1.6995f, 0.6537f);
			break;
		}
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
