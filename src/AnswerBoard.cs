/*
 * Hosts a hint answer. Start hides the item slot, shows the hint UI, saves the main camera's
 * position, rotation and field of view, and instantiates the answer prefab as a child. The answer
 * later sends it SetFloorGuideText and CloseProc. CloseProc clears zoom items, hides the hint UI,
 * moves the room back to ApplicationController.floor, restores the saved camera and destroys this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerBoard : MonoBehaviour
{
	private Vector3 m_CameraPos;
	private Vector3 m_CameraRotate;
	private float m_CameraFOV;
    private Text m_FloorGuideText;

    private void Awake()
    {
        // Found in Awake, which runs before the child answer's Start sends SetFloorGuideText.
        m_FloorGuideText = gameObject.transform.Find("FloorGuide/Text").GetComponent<Text>();
    }

	private void Start()
	{
		GameObject.FindWithTag("UIController").SendMessage("DispHintUI");
        GameObject.FindWithTag("ItemController").SendMessage("SetActiveItemSlot", false);
        m_CameraPos = Camera.main.transform.localPosition;
        m_CameraRotate = Camera.main.transform.localRotation.eulerAngles;
        m_CameraFOV = Camera.main.fieldOfView;
        Debug.Log("*** AnswerNo = " + ApplicationController.hintNo);
        // The prefab path is built from the hint number, so hint 56 loads "Answer/Answer56".
        string _answerName = "Answer/Answer" + ApplicationController.hintNo;
        GameObject _answerObj = Instantiate(Resources.Load(_answerName)) as GameObject;
        // Passing false keeps the prefab's local values instead of its world pose.
        _answerObj.transform.SetParent(gameObject.transform, false);
        _answerObj.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

	private void CloseProc()
	{
		GameObject.FindWithTag("ItemController").SendMessage("DeleteZoomItem");
		GameObject.FindWithTag("ItemController").SendMessage("DispZoomItemBGForHint", false);
        GameObject.FindWithTag("UIController").SendMessage("UnDispHintUI");

        GameObject.FindWithTag("ItemController").SendMessage("SetActiveItemSlot", true);
        GameObject.FindWithTag("RoomController").SendMessage("MoveFloorFromHint", ApplicationController.floor);
        Camera.main.transform.localPosition = m_CameraPos;
        Camera.main.transform.localRotation = Quaternion.Euler(m_CameraRotate);
		Camera.main.fieldOfView = m_CameraFOV;
		Destroy(gameObject);
	}

    private void SetFloorGuideText(int _floorNo)
    {
        // A floor number outside these six constants leaves the text unchanged.
        if (_floorNo == Const.Floor.FLOOR_OKUJO) {
            m_FloorGuideText.text = "RF";
        } else if (_floorNo == Const.Floor.FLOOR_5F) {
            m_FloorGuideText.text = "5F";
        } else if (_floorNo == Const.Floor.FLOOR_4F) {
            m_FloorGuideText.text = "4F";
        } else if (_floorNo == Const.Floor.FLOOR_3F) {
            m_FloorGuideText.text = "3F";
        } else if (_floorNo == Const.Floor.FLOOR_2F) {
            m_FloorGuideText.text = "2F";
        } else if (_floorNo == Const.Floor.FLOOR_1F) {
            m_FloorGuideText.text = "1F";
        }
    }
}
