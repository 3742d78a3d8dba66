/// <summary>
/// On load, gives the tape once after the mini-game win by opening its item dialog and marking it
/// given. Using planks on the bridge hides the bridge click zone, shows the boards and consumes the
/// planks.
/// </summary>
public class Loc_13 : LocationBase
{
    private void Start()
    {
        base.Start();

        if (Gamepoint.Checked("loc13_MG_WIN") && !Gamepoint.Checked("loc13_MG_WIN_Add_Item_Tape"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_tape");
            Gamepoint.Check("loc13_MG_WIN_Add_Item_Tape");
        }
    }

    public void USE_item_planks_on_bridge()
    {
        if (CursorItem("Item_planks"))
        {
            FadeOut("CLICK_bridge", 0.5f);
            FadeIn("boards", 0.5f);
            Gamepoint.Check("loc13_click_bridge");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }
}
