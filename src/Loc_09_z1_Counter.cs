/*
 * Counter zoom of the dress shop: picking up the banknote and the towel records their flags, and
 * the mitten used from the cursor fades the towel in. Hint walks these steps in order.
 */
using UnityEngine;
using System;

/// <summary>
/// Counter zoom of the dress shop: the banknote, and the towel that the mitten frees.
/// </summary>
public class Loc_09_z1_Counter : ZoomBase
{
    public void AddItemBanknote()
    {
        Gamepoint.Check("loc09_zm01_add_Item_banknote");
    }

    public void UsedItemMitten()
    {
        if (CursorItem("Item_mitten"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc09_zm01_used_Item_mitten");
            // Fades in the image whose object is named "z1_towel", making the towel available once
            // the mitten is used.
            FadeIn("z1_towel", 0.5f);
        }
        else if (!Gamepoint.Checked("loc09_zm01_used_Item_mitten"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc09_zm01_use_Item_mitten");
        }
    }

    public void AddItemTowel()
    {
        Gamepoint.Check("loc09_zm01_add_Item_towel");
    }

    protected override void Hint(object sender, EventArgs e)
    {
        if (!Gamepoint.Checked("loc09_zm01_add_Item_banknote"))
        {
            UIHintController.Instance.Hint("ITEM_banknote");
        }
        else if (Gamepoint.Checked("loc08_zm01_add_Item_mitten") && !Gamepoint.Checked("loc09_zm01_used_Item_mitten"))
        {
            UIHintController.Instance.HintInventory("Item_mitten", "USE_mitten");
        }
        else if (Gamepoint.Checked("loc09_zm01_used_Item_mitten") && !Gamepoint.Checked("loc09_zm01_add_Item_towel"))
        {
            UIHintController.Instance.Hint("ITEM_towel");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
