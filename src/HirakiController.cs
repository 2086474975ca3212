/*
 * Swings an object around m_GridObj's world position about a fixed axis, either animated frame by
 * frame in Update or snapped to stored poses. OpenTobira and CloseTobira set a direction flag and
 * a duration, and Update turns the object at m_OpenAngle × 1.5 degrees per second until the timer
 * passes that duration. When the turn ends, closing snaps to the pose captured in Awake, and
 * opening snaps to the inspector-set open pose only when m_OnOpenEvent is true. m_OnOpen records
 * the logical state read by the guards, the snaps and RestoreTobira; the hint methods change the
 * pose without touching it.
 */
using UnityEngine;

public class HirakiController : MonoBehaviour
{
    public enum m_OpenDirection
    {
        up,
        down,
        left,
        right,
        forward,
        back
    }
    public GameObject m_GridObj;
    public m_OpenDirection Type;
    private Vector3 m_Direction;
    public float m_OpenAngle = 130f;
    public float m_OpenTime = 0.5f;

    public bool m_OnOpenEvent = false;
    public int m_EventNo = 0;

    public Vector3 m_OpenTobiraPos;
    public Vector3 m_OpenTobiraRotation;

    private Vector3 m_TobiraPosBK;
    private Quaternion m_TobiraRotationBK;

    private bool m_OnTobiraOpen = false;
    private bool m_OnTobiraClose = false;
    private float m_Timer = 0;
    private float m_EndTime = 0;
    private bool m_OnOpen = false;

    void Awake()
    {
        if (Type == m_OpenDirection.up)
        {
            m_Direction = Vector3.up;
        }
        else if (Type == m_OpenDirection.down)
        {
            m_Direction = Vector3.down;
        }
        else if (Type == m_OpenDirection.left)
        {
            m_Direction = Vector3.left;
        }
        else if (Type == m_OpenDirection.right)
        {
            m_Direction = Vector3.right;
        }
        else if (Type == m_OpenDirection.forward)
        {
            m_Direction = Vector3.forward;
        }
        else
        {
            m_Direction = Vector3.back;
        }
        m_TobiraPosBK = this.gameObject.transform.localPosition;
        m_TobiraRotationBK = this.gameObject.transform.localRotation;
        InitProc();
    }

    private void InitProc()
    {
        m_OnTobiraOpen = false;
        m_OnTobiraClose = false;
        m_OnOpen = false;
    }

    private void SetInitProc()
    {
        InitProc();
        if (m_OnOpenEvent == true)
        {
            if (ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.ON)
            {
                OpenStateTobira();
            }
            else
            {
                CloseStateTobira();
            }
        }
        else
        {
            CloseStateTobira();
        }
    }

    void Update()
    {
        if (m_OnTobiraOpen == true)
        {
            m_Timer += Time.deltaTime;
            // With the defaults, 130 degrees and 0.5 s, this sums to about 130 × 1.5 × 0.5 = 97.5
            // degrees; the exact end varies with frame timing because the last frame can overshoot
            // m_EndTime.
            this.gameObject.transform.RotateAround(m_GridObj.transform.position, m_Direction, m_OpenAngle * Time.deltaTime * 1.5f);
            if (m_Timer >= m_EndTime)
            {
                m_OnTobiraOpen = false;
                // Without the event flag the object stays wherever the rotation stopped; closing
                // always snaps back in the branch below.
                if (m_OnOpenEvent == true)
                {
                    OpenStateTobira();
                }
            }
        }

        if (m_OnTobiraClose == true)
        {
            m_Timer += Time.deltaTime;
            this.gameObject.transform.RotateAround(m_GridObj.transform.position, m_Direction, -m_OpenAngle * Time.deltaTime * 1.5f);
            if (m_Timer >= m_EndTime)
            {
                m_OnTobiraClose = false;
                CloseStateTobira();
            }
        }
    }

    private void OpenTobira()
    {
        if (m_OnOpen == true)
        {
            return;
        }
        m_OnOpen = true;
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");

        // Reversing mid-close: the open runs only as long as the close had been running, and both
        // turn at the same rate, so the partial swing is undone. Example: a close interrupted
        // after 0.2 s opens for 0.2 s.
        if (m_OnTobiraClose == true)
        {
            m_OnTobiraClose = false;
            m_EndTime = m_Timer;
        }
        else
        {
            m_EndTime = m_OpenTime;
        }
        m_Timer = 0;
        m_OnTobiraOpen = true;
    }

    private void CloseTobira()
    {
        if (m_OnOpen == false)
        {
            return;
        }
        m_OnOpen = false;
        // Closing plays the same sound as opening.
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHirakidoSound");

        // Same reversal rule as in OpenTobira, mirrored for an interrupted open.
        if (m_OnTobiraOpen == true)
        {
            m_OnTobiraOpen = false;
            m_EndTime = m_Timer;
        }
        else
        {
            m_EndTime = m_OpenTime;
        }
        m_Timer = 0;
        m_OnTobiraClose = true;
    }
    private void OpenStateTobira()
    {
        this.gameObject.transform.localPosition = m_OpenTobiraPos;
        this.gameObject.transform.localRotation = Quaternion.Euler(m_OpenTobiraRotation);
        m_OnOpen = true;
    }
    private void CloseStateTobira()
    {
        this.gameObject.transform.localPosition = m_TobiraPosBK;
        this.gameObject.transform.localRotation = m_TobiraRotationBK;
        m_OnOpen = false;
    }
    /// <summary>
    /// The hint poses leave m_OnOpen untouched, so RestoreTobira can return to the logical state
    /// afterwards.
    /// </summary>
    private void OpenTobiraForHint()
    {
        this.gameObject.transform.localPosition = m_OpenTobiraPos;
        this.gameObject.transform.localRotation = Quaternion.Euler(m_OpenTobiraRotation);
    }

    private void CloseTobiraForHint()
    {
        this.gameObject.transform.localPosition = m_TobiraPosBK;
        this.gameObject.transform.localRotation = m_TobiraRotationBK;
    }

    private void RestoreTobira()
    {
        if (m_OnOpen == true)
        {
            OpenStateTobira();
        }
        else
        {
            CloseStateTobira();
        }
    }
}
