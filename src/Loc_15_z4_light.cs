/// <summary>
/// Light zoom. The razor and coin pickups only record points, and a lamp is consumed and recorded
/// when used here.
/// </summary>
public class Loc_15_z4_light : ZoomBase
{
    public void AddItemRazor()
    {
        Gamepoint.Check("loc15_zm04_add_item_razor");
    }

    public void AddItemCoin()
    {
        Gamepoint.Check("loc15_zm04_add_item_coin");
    }

    public void UseItemLamps()
    {
        if (CursorItem("Item_lamp"))
        {
            Gamepoint.Check("loc15_zm04_used_item_lamps");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }
}
