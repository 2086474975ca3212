/// <summary>
/// An item that turns into another in the same slot (ItemController.ChangeItem).
/// </summary>
public class ChangeItemInfo
{
    public int beforeItemNo;
    public int afterItemNo;
}
