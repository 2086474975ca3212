/*
 * Slides an object between its starting local position and a point m_MoveDistance along one local
 * axis, either as a DOTween move with a sound or as an instant snap. m_OnOpen is the shared state:
 * the animated open and close each return early when it already holds their target, and the snap
 * methods set it directly. SetInitProc snaps to open only when m_OnOpenEvent is set and the event
 * numbered m_EventNo is ON; otherwise it snaps closed.
 */
using UnityEngine;
using DG.Tweening;


public class HikidashiController : MonoBehaviour
{
    public enum m_OpenDirection
    {
        x,
        y,
        z,
    }
    public m_OpenDirection Type;
    public float m_MoveDistance = 0f;
    public float m_OpenTime = 0.75f;
    public float m_CloseTime = 0.75f;

    public bool m_OnOpenEvent = false;
    public int m_EventNo = 0;

    private Vector3 m_OpenPos;
    private Vector3 m_PosBK;
    private bool m_OnOpen = false;

    private void Awake()
    {
        // Example: a start of x = 0 with Type x and m_MoveDistance 0.3 gives an open x of 0.3; y
        // works the same, and z is the else branch.
        m_OpenPos = this.gameObject.transform.localPosition;
        if (Type == m_OpenDirection.x)
        {
            m_OpenPos.x += m_MoveDistance;
        }
        else if (Type == m_OpenDirection.y)
        {
            m_OpenPos.y += m_MoveDistance;
        }
        else
        {
            m_OpenPos.z += m_MoveDistance;
        }
        m_PosBK = this.gameObject.transform.localPosition;
        InitProc();
    }

    private void InitProc()
    {
        m_OnOpen = false;
    }

    private void SetInitProc()
    {
        InitProc();
        if (m_OnOpenEvent == true)
        {
            if (ApplicationController.eventInfo[m_EventNo] == Const.EventInfo.ON)
            {
                OpenStateHikidashi();
            }
            else
            {
                CloseStateHikidashi();
            }
        }
        else
        {
            CloseStateHikidashi();
        }
    }

    private void OpenHikidashi()
    {
        if (m_OnOpen == true)
        {
            return;
        }
        // The flag flips as soon as the tween starts, so a close requested mid-slide is accepted
        // and starts its own tween back to m_PosBK.
        m_OnOpen = true;
        SoundProc();
        Sequence sequence = DOTween.Sequence();

        sequence.Append(this.gameObject.transform.DOLocalMove(m_OpenPos, m_OpenTime));
    }

    /// <summary>
    /// Overridden in ShojiController to play a different sound; opening and closing both call it.
    /// </summary>
    protected virtual void SoundProc()
    {
        GameObject.FindWithTag("AudioMixerController").SendMessage("PlayOpenHikidashiSound");
    }

    private void CloseHikidashi()
    {
        if (m_OnOpen == false)
        {
            return;
        }
        m_OnOpen = false;
        SoundProc();

        Sequence sequence = DOTween.Sequence();

        sequence.Append(this.gameObject.transform.DOLocalMove(m_PosBK, m_CloseTime));
    }

    private void OpenStateHikidashi()
    {
        this.gameObject.transform.localPosition = m_OpenPos;
        m_OnOpen = true;
    }
    private void CloseStateHikidashi()
    {
        this.gameObject.transform.localPosition = m_PosBK;
        m_OnOpen = false;
    }
}
