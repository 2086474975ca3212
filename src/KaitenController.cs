/*
 * Turns an object once by m_KaitenKakudo degrees around m_KaitenGridObj's local position, spread
 * over frames, and then calls a completion delegate. Kaiten stores the callback, plays a sound,
 * resets the running angle and starts the turn; Update adds an increment each frame and shortens
 * the last step. SetInitProc restores the position and rotation captured in Awake.
 */
using UnityEngine;

public class KaitenController : MonoBehaviour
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
    public GameObject m_KaitenGridObj;
    public m_OpenDirection Type;
    private Vector3 m_Direction;
    public float m_KaitenKakudo = 0f;
    public float m_Sokudo = 1f;
    private Vector3 m_PosBK;
    private Quaternion m_RotateBK;

    private bool m_OnTurn = false;
    private float m_ZenkaiAngle = 0f;
    private float m_Angle = 0f;
    private float m_AngleZoukabun = 0f;
    public delegate void onKaitenComplete();
    private onKaitenComplete m_KaitenCallback = null;

    private void Awake()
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
        m_PosBK = this.gameObject.transform.localPosition;
        m_RotateBK = this.gameObject.transform.localRotation;
        InitProc();
    }

    private void InitProc()
    {
        m_OnTurn = false;
    }

    private void SetInitProc()
    {
        InitProc();
        
        this.gameObject.transform.localPosition = m_PosBK;
        this.gameObject.transform.localRotation = m_RotateBK;
    }

    private void Update()
    {
        if (m_OnTurn == true)
        {
            m_ZenkaiAngle = m_Angle;

            // The increment is scaled so that a full turn takes about 1 / m_Sokudo seconds;
            // example: 90 degrees at speed 1 with a 0.02 s frame gives 1.8 degrees per frame.
            m_AngleZoukabun = m_KaitenKakudo * Time.deltaTime * m_Sokudo;

            m_Angle += m_AngleZoukabun;

            if (m_Angle >= m_KaitenKakudo)
            {
                m_OnTurn = false;
                // The last step rotates only what is left, so the total is exactly m_KaitenKakudo;
                // e.g. with 89.1 already turned, the final 1.8 step becomes 0.9.
                float restAngle = m_KaitenKakudo - m_ZenkaiAngle;
                this.gameObject.transform.RotateAround(m_KaitenGridObj.transform.localPosition, m_Direction, restAngle);
                // The turn flag is already cleared here, so the callback can start another Kaiten,
                // which runs from the next frame.
                m_KaitenCallback();
            }
            else
            {
                this.gameObject.transform.RotateAround(m_KaitenGridObj.transform.localPosition, m_Direction, m_AngleZoukabun);
            }
        }
    }

    public void Kaiten(onKaitenComplete callback)
    {
        m_KaitenCallback = callback;
        PlaySound();
        m_Angle = 0f;
        m_OnTurn = true;
    }

    protected virtual void PlaySound()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayButtonTapSound");
    }
}
