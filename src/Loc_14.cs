/// <summary>
/// On load, opens the hole puncher item dialog once after the hidden-object win and marks it given.
/// Gas on the generator and tape on cable 4 each consume the held item, hide their use zone and
/// record a point; the tape also shows the lit foreground cable. Each of the five cable clicks
/// swaps its sprite for the on version and records its own point. None of these handlers checks the
/// others, so the cables can be switched in any order. The jerrycan and crossbow pickups fade their
/// sprites and record points.
/// </summary>
public class Loc_14 : LocationBase
{
    private void Start()
    {
        base.Start();
        if (Gamepoint.Checked("loc14_HO_WIN") && !Gamepoint.Checked("loc14_HO_WIN_Add_Item_Hole_puncher"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_hole_puncher");
            Gamepoint.Check("loc14_HO_WIN_Add_Item_Hole_puncher");
        }
    }

    public void USE_gas_on_generator()
    {
        if (CursorItem("Item_gas"))
        {
            FadeOut("USE_gas_on_generator", 0.5f);
            Gamepoint.Check("loc14_use_gas_on_generator");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void USE_tape_on_cable4()
    {
        if (CursorItem("Item_tape"))
        {
            FadeOut("USE_tape_on_cable4", 0.5f);
            FadeIn("fg_cable4_on", 0.5f);
            Gamepoint.Check("loc14_use_tape_on_cable4");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void CLICK_cable1()
    {
        FadeOut("cabel1", 0.5f);
        FadeIn("cabel1_on", 0.5f);
        Gamepoint.Check("loc14_click_cable1");
    }

    public void CLICK_cable2()
    {
        FadeOut("cabel2", 0.5f);
        FadeIn("cabel2_on", 0.5f);
        Gamepoint.Check("loc14_click_cable2");
    }

    public void CLICK_cable3()
    {
        FadeOut("cabel3", 0.5f);
        FadeIn("cabel3_on", 0.5f);
        Gamepoint.Check("loc14_click_cable3");
    }

    public void CLICK_cable4()
    {
        FadeOut("cabel4", 0.5f);
        FadeIn("cabel4_on", 0.5f);
        Gamepoint.Check("loc14_click_cable4");
    }

    public void CLICK_cable5()
    {
        FadeOut("cabel5", 0.5f);
        FadeIn("cabel5_on", 0.5f);
        Gamepoint.Check("loc14_click_cable5");
    }

    public void ADD_Item_jerrycan()
    {
        FadeOut("jerrycan", 0.5f);
        Gamepoint.Check("loc14_add_item_jerrycan");
    }

    public void ADD_Item_crossbow()
    {
        FadeOut("crossbow", 0.5f);
        Gamepoint.Check("loc14_add_item_crossbow");
    }
}
