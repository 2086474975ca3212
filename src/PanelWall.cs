/*
 * Drives screen navigation on a UI canvas: it loads the screen prefab for a number under
 * m_PanelWallCanvasParent and shows only the left, right and back buttons whose target numbers are
 * non-zero. Target numbers come in through SetMoveButton and SetBackButton. Every move goes
 * through ScreenButtonProc, which records the previous screen in ApplicationController, destroys
 * the old screen, zeroes the targets and instantiates the new one. The button handlers and
 * OnScreenButton do nothing while ApplicationController.onMoveLock is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelWall : MonoBehaviour
{
    public RectTransform m_PanelWallCanvasParent = null;
    public GameObject m_LeftButtonObj = null;
    public GameObject m_RightButtonObj = null;
    public GameObject m_BackButtonObj = null;

    /// <summary>
    /// A value of 0 means no target: DispMoveButton hides that button and the handlers ignore
    /// presses on it.
    /// </summary>
    private int m_LeftNo = 0;
    private int m_RightNo = 0;
    private int m_BackNo = 0;
    private bool m_OnEventBack = false;
    private int m_EventNo = 0;
    private int m_EventBackNo = 0;
    private bool m_OnBeforeBack = false;

    private void GameStartInitProc()
    {
        if(ApplicationController.onAspect34 == true)
        {
            // On the 3:4 aspect ratio the side buttons are moved in to x = ±310.
            m_LeftButtonObj.transform.localPosition = new Vector3(-310f, 0f, 0f);
            m_RightButtonObj.transform.localPosition = new Vector3(310f, 0f, 0f);
        }

        GameObject.FindWithTag("RoomController").SendMessage("MoveFloor", ApplicationController.floor);
    }

    private void SetMoveButton(MoveButtonInfo _info)
    {
        m_LeftNo = _info.leftNo;
        m_RightNo = _info.rightNo;
        m_BackNo = _info.backNo;
        m_OnEventBack = _info.onEventBack;
        m_EventNo = _info.eventNo;
        m_EventBackNo = _info.eventBackNo;
        m_OnBeforeBack = _info.onBeforeBack;
    }

    private void SetBackButton(int _screenNo)
    {
        m_BackNo = _screenNo;
    }

    private void DispMoveButton()
    {
        if (m_LeftNo == 0)
        {
            m_LeftButtonObj.SetActive(false);
        }
        else
        {
            m_LeftButtonObj.SetActive(true);
        }
        if (m_RightNo == 0)
        {
            m_RightButtonObj.SetActive(false);
        }
        else
        {
            m_RightButtonObj.SetActive(true);
        }
        if (m_BackNo == 0)
        {
            m_BackButtonObj.SetActive(false);
        }
        else
        {
            m_BackButtonObj.SetActive(true);
        }
    }
    private void UnDispMoveButton()
    {
        m_LeftButtonObj.SetActive(false);
        m_RightButtonObj.SetActive(false);
        m_BackButtonObj.SetActive(false);
    }

    public void OnLeftButton()
    {
        if(m_LeftNo == 0)
        {
            return;
        }
        OnScreenLeftRightButton(m_LeftNo);
    }

    private void OnScreenLeftRightButton(int _buttonNo)
    {
        if(ApplicationController.onMoveLock == true)
        {
            return;
        }

        ScreenButtonProc(_buttonNo);
    }

    public void OnRightButton()
    {
        if (m_RightNo == 0)
        {
            return;
        }
        OnScreenLeftRightButton(m_RightNo);
    }

    /// <summary>
    /// Back target priority: the event back screen when m_OnEventBack is set and its event is ON,
    /// then the previously shown screen when m_OnBeforeBack is set, otherwise m_BackNo; in every
    /// case m_BackNo must be non-zero.
    /// </summary>
    public void OnBackButton()
    {
        if (ApplicationController.onMoveLock == true)
        {
            return;
        }
        if (m_BackNo == 0)
        {
            return;
        }
        if (m_OnEventBack == true)
        {
            if (ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.ON)
            {
                ScreenButtonProc(m_EventBackNo);
                return;
            }
        }
        if(m_OnBeforeBack == true)
        {
            ScreenButtonProc(ApplicationController.beforeScreenNo);
        }
        else
        {
            ScreenButtonProc(m_BackNo);
        }
    }

    private void OnScreenButton(int _buttonNo)
    {
        if (ApplicationController.onMoveLock == true)
        {
            return;
        }

        ScreenButtonProc(_buttonNo);
    }

    private void ScreenButtonProc(int _buttonNo)
    {
        // Start Parameter

        ApplicationController.beforeScreenNo = ApplicationController.nowScreenNo;
        ApplicationController.nowScreenNo = _buttonNo;

        ClearScreen();

        // The targets stay zero, so presses are ignored, until SetMoveButton or SetBackButton
        // supplies new numbers.
        m_LeftNo = 0;
        m_RightNo = 0;
        m_BackNo = 0;
        GameObject.FindWithTag("UIController").SendMessage("DispLockImage", false);

        GameObject.FindWithTag("MagicButton").SendMessage("ShunoMagicButton");

        // Screen Init
        string loadPath = "Screen/Screen" + _buttonNo;
        // The prefab path is built from the number, e.g. 150 gives Screen/Screen150.
        GameObject screenObj = Instantiate(Resources.Load(loadPath)) as GameObject;
        screenObj.transform.SetParent(m_PanelWallCanvasParent, false);
        screenObj.transform.localPosition = new Vector3(0, 0, 0);

        // With the TOKI magic selected, every grandchild under the child named PanelWallCanvas is
        // hidden right after the new screen is added.
        if (ApplicationController.selectMagic[Const.Magic.TOKI] == true)
        {
            GameObject panelWallCanvasObj = this.gameObject.transform.Find("PanelWallCanvas").gameObject;
            foreach (Transform child in panelWallCanvasObj.transform)
            {
                foreach (Transform grandChild in child.transform)
                {
                    grandChild.gameObject.SetActive(false);
                }
            }
        }
    }

    private void ClearScreen()
    {
        foreach (Transform child in m_PanelWallCanvasParent.transform)
        {
            // Destroy takes effect at the end of the frame, so the old screen is still a child
            // while the new one is instantiated.
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// UnDispScreen and DispScreen only toggle the loaded screen's visibility and keep it alive.
    /// </summary>
    private void UnDispScreen()
    {
        foreach (Transform child in m_PanelWallCanvasParent.transform)
        {
            child.gameObject.SetActive(false);
        }
    }
    private void DispScreen()
    {
        foreach (Transform child in m_PanelWallCanvasParent.transform)
        {
            child.gameObject.SetActive(true);
        }
    }
}
