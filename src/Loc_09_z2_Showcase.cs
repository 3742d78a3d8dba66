/*
 * Handles the showcase close-up. A click while holding Item_brideEmblem destroys that item, sets
 * its gamepoint, and swaps z2_showcase_closed for z2_ring_box over half a second. AddItemRingBox
 * sets the ring-box gamepoint, and Hint follows these two gamepoints in that order.
 */
using UnityEngine;
using System;

/// <summary>
/// Showcase zoom of the dress shop: the bride emblem opens it and gives the ring box.
/// </summary>
public class Loc_09_z2_Showcase : ZoomBase
{
    public void UsedItemBrideEmblem()
    {
        if (CursorItem("Item_brideEmblem"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc09_zm02_used_Item_brideEmblem");
            FadeOut("z2_showcase_closed", 0.5f);
            FadeIn("z2_ring_box", 0.5f);
        }
        else if (!Gamepoint.Checked("loc09_zm02_used_Item_brideEmblem"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc09_zm02_use_Item_brideEmblem");
        }
    }

    public void AddItemRingBox()
    {
        Gamepoint.Check("loc09_zm02_add_Item_ringBox");
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // The emblem is hinted only once loc07_zm03_add_item_BrideEmblem is set. If it is not set,
        // hints skip straight to the ring-box check and then to closing the zoom.
        if (Gamepoint.Checked("loc07_zm03_add_item_BrideEmblem") && !Gamepoint.Checked("loc09_zm02_used_Item_brideEmblem"))
        {
            UIHintController.Instance.HintInventory("Item_brideEmblem", "USE_brideEmblem");
        }
        else if (Gamepoint.Checked("loc09_zm02_used_Item_brideEmblem") && !Gamepoint.Checked("loc09_zm02_add_Item_ringBox"))
        {
            UIHintController.Instance.Hint("ITEM_ringBox");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
