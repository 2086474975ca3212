/// <summary>
/// Item shown on the zoom item board, sent by ItemController through UIController.DispZoomItemBoard.
/// </summary>
public class ZoomItemInfo
{
    public int itemNo;
    /// <summary>
    /// A Const.ZoomItemType value: just obtained, or a held item tapped again.
    /// </summary>
    public int zoomItemType;

    public ZoomItemInfo(int _itemNo, int _zoomItemType)
    {
        itemNo = _itemNo;
        zoomItemType = _zoomItemType;
    }
}
