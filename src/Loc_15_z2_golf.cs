/*
 * Golf zoom. Pickups record points, and only the flag fades its sprite.
 */
using UnityEngine;

public class Loc_15_z2_golf : ZoomBase
{
    public void AddItemLamp()
    {
        Gamepoint.Check("loc15_zm02_add_item_lamp");
    }

    public void UseItemBugspray()
    {
        if (CursorItem("Item_bugspray"))
        {
            Gamepoint.Check("loc15_zm02_used_item_bugspray");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            // The bugspray is consumed and recorded at once, but the bugs fade only 6.5 s later.
            AddTimer(6.5f, () => {
                FadeOut("z2_bugs", 0.5f);
            });
        }
    }

    public void AddItemButton()
    {
        Gamepoint.Check("loc15_zm02_add_item_button");
    }

    public void AddItemFlag()
    {
        Gamepoint.Check("loc15_zm02_add_item_flag");
        FadeOut("flag", 0.5f);
    }
}
