/// <summary>
/// Car zoom. The thread loop hides the locker's first-position sprite. The door click clears the
/// rope, door, foreground rope and that locker sprite. The lever click clears the rope and door and
/// sets the point that Loc_15.HideCar checks before playing the car animation. The handle pickup
/// fades and records.
/// </summary>
public class Loc_15_z3_car : ZoomBase
{
    public void UseItemThreadLoop()
    {
        if (CursorItem("Item_thread_loop"))
        {
            FadeOut("z3_locker first position", 0.5f);
            Gamepoint.Check("loc15_zm03_used_item_thread_loop");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void ClickDoor()
    {
        Gamepoint.Check("loc15_zm03_click_door");
        FadeOut("z3_rope", 0.5f);
        FadeOut("z3_door", 0.5f);
        FadeOut("z3_fg_rope", 0.5f);
        FadeOut("z3_locker first position", 0.5f);
    }

    public void AddItemHandle()
    {
        FadeOut("z3_item_handle", 0.5f);
        Gamepoint.Check("loc15_zm03_add_item_handle");
    }

    public void ClickLever()
    {
        FadeOut("z3_rope", 0.5f);
        FadeOut("z3_door", 0.5f);
        Gamepoint.Check("loc15_zm03_click_lever");
    }
}
