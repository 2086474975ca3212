using UnityEngine;

/// <summary>
/// Item model shown on a hint page, sent to ItemController.DispHintItem.
/// </summary>
public class DispHintItemInfo
{
    public int itemNo;
    public Vector3 itemPos;
    public Vector3 itemRotate;
    public Vector3 itemScale;
    /// <summary>
    /// When false, the rotation comes from the Room10ItemPos row instead of itemRotate.
    /// </summary>
    public bool setRotate;

    public DispHintItemInfo(int _itemNo, Vector3 _itemPos, Vector3 _itemRotate, Vector3 _itemScale)
    {
        itemNo = _itemNo;
        itemPos = _itemPos;
        itemRotate = _itemRotate;
        itemScale = _itemScale;
        setRotate = true;
    }
}
