using UnityEngine;

public class Answer67 : AnswerBase
{
	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		// Each of these spawns goes to its own world pose. Nothing holds a reference to them
		// afterwards, so RestoreGameObject has nothing to remove.
		case 1:
		{
			GameObject _ashiato = Resources.Load("Original/F4_neko_ashiato") as GameObject;
			GameObject _ashiatoObj;
			_ashiatoObj = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.219f, 5.665f, -4.393f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -23.1f, 0f));

			_ashiatoObj = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(1.891f, 6.123f, -4.532f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -23.1f, 90f));

			_ashiatoObj = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.565f, 6.426f, -4.259f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -36.3f, -90f));

			_ashiatoObj = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.098f, 6.93f, -4.444f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -23.1f, 0f));

			_ashiatoObj = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.827f, 7.128f, -4.069f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -34.82f, -90f));

			_ashiatoObj = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.639f, 7.759f, -4.201f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -34.82f, 0f));
			break;
		}
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
