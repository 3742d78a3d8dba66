/// <summary>
/// Machine zoom. The crossbow bolt pickup fades its sprite and records it. Each coin handler, for
/// 25, 50 and 100, records its own point and consumes the coin only when that coin is the cursor
/// item. No step here waits for all three coins.
/// </summary>
public class Loc_13_z4_machine : ZoomBase
{
    public void ADD_Item_crossbowbolt()
    {
        FadeOut("z4_crossbowbolt", 0.5f);
        Gamepoint.Check("loc13_z4_add_item_crossbowbolt");
    }

    public void USE_item_coin25()
    {
        if (CursorItem("Item_coin25"))
        {
            Gamepoint.Check("loc13_z4_used_coin25");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void USE_item_coin50()
    {
        if (CursorItem("Item_coin50"))
        {
            Gamepoint.Check("loc13_z4_used_coin50");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void USE_item_coin100()
    {
        if (CursorItem("Item_coin100"))
        {
            Gamepoint.Check("loc13_z4_used_coin100");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }
}
