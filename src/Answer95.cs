/*
 * Caches five objects under the 1F door before the first page is set, then on even pages 2 to 10
 * writes the local positions of all five. Only x changes between pages, taking the values 0.5739,
 * 0.6439 and 0.7139, which are 0.07 apart; y and z stay fixed for each object. Odd pages leave the
 * positions as they were last set, and closing does not restore them.
 */
using UnityEngine;

public class Answer95 : AnswerBase
{
	/// <summary>
	/// The five fields are filled only in BackUpGameObjectState. The base Start runs that before
	/// showing any page, so SetObjectState can always use them.
	/// </summary>
	private GameObject m_TobiraShikakeMe1Obj;

	private GameObject m_TobiraShikakeMe2Obj;

	private GameObject m_TobiraShikakeMe3Obj;

	private GameObject m_TobiraShikakeMe4Obj;

	private GameObject m_TobiraShikakeMe5Obj;

	protected override void BackUpGameObjectState()
	{
		m_TobiraShikakeMe1Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor1F/F1_tobira/F1_tobira_shikake_me1").gameObject;
		m_TobiraShikakeMe2Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor1F/F1_tobira/F1_tobira_shikake_me2").gameObject;
		m_TobiraShikakeMe3Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor1F/F1_tobira/F1_tobira_shikake_me3").gameObject;
		m_TobiraShikakeMe4Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor1F/F1_tobira/F1_tobira_shikake_me4").gameObject;
		m_TobiraShikakeMe5Obj = GameObject.FindWithTag("RoomController").transform.Find("Floor1F/F1_tobira/F1_tobira_shikake_me5").gameObject;
	}

	protected override void SetObjectState()
	{
		// Each case differs from the previous even page in one object only: page 4 moves me2 to
		// 0.7139, page 6 moves me3 to 0.5739, page 8 moves me4 to 0.5739 and page 10 moves me5 to
		// 0.7139. Because every case writes all five, going back from page 4 to page 2 also puts
		// me2 back at 0.6439.
		switch (m_PageNo + 1) {
			case 2:
				// me1 sits at 0.5739 on every page, 0.07 less than the others' starting x of
				// 0.6439.
				m_TobiraShikakeMe1Obj.transform.localPosition = new Vector3(0.5739f, 0.1988f, -0.1071f);
				m_TobiraShikakeMe2Obj.transform.localPosition = new Vector3(0.6439f, 0.0951f, -0.1071f);
				m_TobiraShikakeMe3Obj.transform.localPosition = new Vector3(0.6439f, -0.0089f, -0.1071f);
				m_TobiraShikakeMe4Obj.transform.localPosition = new Vector3(0.6439f, -0.1124f, -0.1071f);
				m_TobiraShikakeMe5Obj.transform.localPosition = new Vector3(0.6439f, -0.2161f, -0.1071f);
				break;
			case 4:
				m_TobiraShikakeMe1Obj.transform.localPosition = new Vector3(0.5739f, 0.1988f, -0.1071f);
				m_TobiraShikakeMe2Obj.transform.localPosition = new Vector3(0.7139f, 0.0951f, -0.1071f);
				m_TobiraShikakeMe3Obj.transform.localPosition = new Vector3(0.6439f, -0.0089f, -0.1071f);
				m_TobiraShikakeMe4Obj.transform.localPosition = new Vector3(0.6439f, -0.1124f, -0.1071f);
				m_TobiraShikakeMe5Obj.transform.localPosition = new Vector3(0.6439f, -0.2161f, -0.1071f);
				break;
			case 6:
				m_TobiraShikakeMe1Obj.transform.localPosition = new Vector3(0.5739f, 0.1988f, -0.1071f);
				m_TobiraShikakeMe2Obj.transform.localPosition = new Vector3(0.7139f, 0.0951f, -0.1071f);
				m_TobiraShikakeMe3Obj.transform.localPosition = new Vector3(0.5739f, -0.0089f, -0.1071f);
				m_TobiraShikakeMe4Obj.transform.localPosition = new Vector3(0.6439f, -0.1124f, -0.1071f);
				m_TobiraShikakeMe5Obj.transform.localPosition = new Vector3(0.6439f, -0.2161f, -0.1071f);
				break;
			case 8:
				m_TobiraShikakeMe1Obj.transform.localPosition = new Vector3(0.5739f, 0.1988f, -0.1071f);
				m_TobiraShikakeMe2Obj.transform.localPosition = new Vector3(0.7139f, 0.0951f, -0.1071f);
				m_TobiraShikakeMe3Obj.transform.localPosition = new Vector3(0.5739f, -0.0089f, -0.1071f);
				m_TobiraShikakeMe4Obj.transform.localPosition = new Vector3(0.5739f, -0.1124f, -0.1071f);
				m_TobiraShikakeMe5Obj.transform.localPosition = new Vector3(0.6439f, -0.2161f, -0.1071f);
				break;
			case 10:
				m_TobiraShikakeMe1Obj.transform.localPosition = new Vector3(0.5739f, 0.1988f, -0.1071f);
				m_TobiraShikakeMe2Obj.transform.localPosition = new Vector3(0.7139f, 0.0951f, -0.1071f);
				m_TobiraShikakeMe3Obj.transform.localPosition = new Vector3(0.5739f, -0.0089f, -0.1071f);
				m_TobiraShikakeMe4Obj.transform.localPosition = new Vector3(0.5739f, -0.1124f, -0.1071f);
				m_TobiraShikakeMe5Obj.transform.localPosition = new Vector3(0.7139f, -0.2161f, -0.1071f);
				break;
		}
	}

	protected override void RestoreGameObject()
	{
	}
}
