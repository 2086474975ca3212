/*
 * On page 1 only, loads one footprint prefab from Resources and spawns six copies. The copies are
 * kept in a six-slot array so a later visit to the page can find and remove them. Other pages do
 * nothing, and RestoreGameObject leaves the copies in place.
 */
using UnityEngine;

public class Answer67 : AnswerBase
{
	/// <summary>
	/// Its length of six matches the six spawns on page 1. The cleanup loop walks the whole array
	/// and skips empty slots, so on the first visit it finds nothing to destroy.
	/// </summary>
	private GameObject[] m_AshiatoObj = new GameObject[6];

	protected override void BackUpGameObjectState()
	{
	}

	protected override void SetObjectState()
	{
		switch (m_PageNo + 1) {
		// Each of these spawns goes to its own world pose. The prints of an earlier visit to this
		// page are removed first; closing leaves them to the room's reset.
		case 1:
		{
			for (int i = 0; i < m_AshiatoObj.Length; i++) {
				if (m_AshiatoObj[i] != null) {
					Destroy(m_AshiatoObj[i]);
				}
			}
			GameObject _ashiato = Resources.Load("Original/F4_neko_ashiato") as GameObject;
			GameObject _ashiatoObj;
			_ashiatoObj = m_AshiatoObj[0] = Instantiate(_ashiato);
			// Heights climb from 5.665 to 7.759 across the six copies, and the z rotation of 0, 90
			// or -90 varies from copy to copy.
			_ashiatoObj.transform.localPosition = new Vector3(2.219f, 5.665f, -4.393f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -23.1f, 0f));

			_ashiatoObj = m_AshiatoObj[1] = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(1.891f, 6.123f, -4.532f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -23.1f, 90f));

			_ashiatoObj = m_AshiatoObj[2] = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.565f, 6.426f, -4.259f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -36.3f, -90f));

			_ashiatoObj = m_AshiatoObj[3] = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.098f, 6.93f, -4.444f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -23.1f, 0f));

			_ashiatoObj = m_AshiatoObj[4] = Instantiate(_ashiato);
			_ashiatoObj.transform.localPosition = new Vector3(2.827f, 7.128f, -4.069f);
			_ashiatoObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -34.82f, -90f));

			_ashiatoObj = m_AshiatoObj[5] = Instantiate(_ashiato);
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
