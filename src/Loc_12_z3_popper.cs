/// <summary>
/// Popper zoom in four steps, each showing the next step's USE_ or CLICK_ object. The spring swaps
/// spring1 for spring2 and replaces its use zone with the confetti one. Confetti removes the disk,
/// handle1 and spring2 and shows handle2 with the confetti. The door click shows the closed door
/// and the handle zone. The handle click returns to handle1. Each step records a point, and
/// Loc_12.CrowsHide reads the handle point.
/// </summary>
public class Loc_12_z3_popper : ZoomBase
{
    public void UseItemSpring()
    {
        if (CursorItem("Item_spring"))
        {
            FadeOut("z3_spring1", 0.5f);
            FadeOut("USE_item_spring", 0.5f);
            FadeIn("USE_item_confetti", 0.5f);
            FadeIn("z3_spring2", 0.5f);
            Gamepoint.Check("loc12_zm03_used_spring");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void UseItemConfetti()
    {
        if (CursorItem("Item_confetti"))
        {
            FadeOut("USE_item_confetti", 0.5f);
            FadeOut("z3_disk", 0.5f);
            FadeOut("z3_handle1", 0.5f);
            FadeOut("z3_spring2", 0.5f);
            FadeIn("z3_handle2", 0.5f);
            FadeIn("z3_confetti", 0.5f);
            Gamepoint.Check("loc12_zm03_used_confetti");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void ClickPopperDoor()
    {
        FadeOut("z3_door_opened", 0.5f);
        FadeOut("z3_confetti", 0.5f);
        FadeIn("z3_door_closed", 0.5f);
        FadeIn("loc12_zm03_used_confetti", 0.5f);
        FadeIn("CLICK_handle", 0.5f);
        Gamepoint.Check("loc12_zm03_click_popper_door");
    }

    public void ClickPopperHandle()
    {
        FadeOut("z3_handle2", 0.5f);
        FadeIn("z3_handle1", 0.5f);
        Gamepoint.Check("loc12_zm03_click_popper_handle");
    }
}
