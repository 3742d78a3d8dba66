/// <summary>
/// Using the naildrawer consumes it once, and after 1.5 s _boardsForDrope is clicked on the
/// player's behalf so the boards drop as an item. AddItemPlanks records the planks and fades the
/// boards only once. Any other held item, or none, shows a hint line.
/// </summary>
public class Loc_12_z2_fence : ZoomBase
{
    public ItemBase _boardsForDrope;

    public void USE_item_naildrawer()
    {
        if (CursorItem("Item_naildrawer"))
        {
            if (!GamepointManager.Instance.Checked("loc12_use_item_naildrawer"))
            {
                GamepointManager.Instance.Check("loc12_use_item_naildrawer");
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                AddTimer(1.5f, () => {
                    _boardsForDrope.OnLeftPointerClick();
                });
            }
           
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc12_use_item_naildrawerWoW");
        }
    }

    public void AddItemPlanks()
    {
        if (!GamepointManager.Instance.Checked("loc12_add_item_planks"))
        {
            GamepointManager.Instance.Check("loc12_add_item_planks");
            FadeOut("z2_boards", 0.5f);
        }
    }
}
