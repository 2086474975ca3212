/// <summary>
/// Move targets of a screen, sent by ScreenController to PanelWall.SetMoveButton. A screen number
/// of 0 means no target.
/// </summary>
public class MoveButtonInfo
{
    public int leftNo;
    public int rightNo;
    public int backNo;
    /// <summary>
    /// When set and eventInfo[eventNo] is ON, Back goes to eventBackNo.
    /// </summary>
    public bool onEventBack;
    public int eventNo;
    public int eventBackNo;
    /// <summary>
    /// When set, Back goes to the screen shown before this one.
    /// </summary>
    public bool onBeforeBack;

    public MoveButtonInfo(int _leftNo, int _rightNo, int _backNo, bool _onEventBack, int _eventNo, int _eventBackNo, bool _onBeforeBack)
    {
        leftNo = _leftNo;
        rightNo = _rightNo;
        backNo = _backNo;
        onEventBack = _onEventBack;
        eventNo = _eventNo;
        eventBackNo = _eventBackNo;
        onBeforeBack = _onBeforeBack;
    }
}
