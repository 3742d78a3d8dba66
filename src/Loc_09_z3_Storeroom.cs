/*
 * Handles the storeroom close-up. AddItemWateringPotEmpty and AddItemCord only set their
 * gamepoints. A click while holding Item_nailfile destroys that item, sets its gamepoint and fades
 * z3_cord in over half a second, so the cord can be taken. Hint walks the steps in order: pot,
 * nail file, cord, then close.
 */
using UnityEngine;
using System;

/// <summary>
/// Storeroom zoom of the dress shop: the empty watering pot, and the cord that the nail file cuts free.
/// </summary>
public class Loc_09_z3_Storeroom : ZoomBase
{
    public void AddItemWateringPotEmpty()
    {
        Gamepoint.Check("loc09_zm03_add_Item_wateringPotEmpty");
    }

    public void UsedItemNailfile()
    {
        if (CursorItem("Item_nailfile"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc09_zm03_used_Item_nailfile");
            // Nothing fades out here, so the cord simply appears over the scene.
            FadeIn("z3_cord", 0.5f);
        }
        else if (!Gamepoint.Checked("loc09_zm03_used_Item_nailfile"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc09_zm03_use_Item_nailfile");
        }
    }

    public void AddItemCord()
    {
        Gamepoint.Check("loc09_zm03_add_Item_cord");
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // The pot needs nothing, so it is hinted first. The nail-file step is skipped while
        // loc08_zm01_add_Item_nailfile is unset. An unused file that is not yet owned therefore
        // falls through to the cord check, which fails, and then to closing the zoom.
        if (!Gamepoint.Checked("loc09_zm03_add_Item_wateringPotEmpty"))
        {
            UIHintController.Instance.Hint("ITEM_wateringPotEmpty");
        }
        else if (Gamepoint.Checked("loc08_zm01_add_Item_nailfile") && !Gamepoint.Checked("loc09_zm03_used_Item_nailfile"))
        {
            UIHintController.Instance.HintInventory("Item_nailfile", "USE_nailfile");
        }
        else if (Gamepoint.Checked("loc09_zm03_used_Item_nailfile") && !Gamepoint.Checked("loc09_zm03_add_Item_cord"))
        {
            UIHintController.Instance.Hint("ITEM_cord");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
