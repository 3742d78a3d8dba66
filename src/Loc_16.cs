/// <summary>
/// On load, opens the bugspray item dialog once after the hidden-object win. The naildrawer pickup
/// is guarded to run once. Cleaner spray is consumed at once, but the point that blocks reuse and
/// the fade-in of GO_HO come 1 s later.
/// </summary>
public class Loc_16 : LocationBase
{
    private void Start()
    {
        base.Start();
        if (Gamepoint.Checked("loc16_HO_WIN") && !Gamepoint.Checked("loc16_HO_WIN_Add_Item_Bugspray"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_bugspray");
            Gamepoint.Check("loc16_HO_WIN_Add_Item_Bugspray");
        }
    }

    public void ADD_Item_naildrawer()
    {
        if (!GamepointManager.Instance.Checked("loc16_add_item_naildrawer"))
        {
            GamepointManager.Instance.Check("loc16_add_item_naildrawer");
            FadeOut("naildrawer", 0.5f);
        }
    }

    public void Use_item_cleaner_spray()
    {
        if (CursorItem("Item_cleaner_spray") && !GamepointManager.Instance.Checked("loc16_used_item_cleaner_spray"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            AddTimer(1.0f, () => {
                FadeIn("GO_HO", 0.5f);
                GamepointManager.Instance.Check("loc16_used_item_cleaner_spray");
            });
        }
    }
}
