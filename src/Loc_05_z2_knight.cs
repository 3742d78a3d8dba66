/*
 * Knight zoom in Loc_05. The sword and helmet can be used in either order, and each is consumed
 * only once. ItemMirrorShow fades in z2_fingers 0.5 seconds after the second of the two, which
 * reveals the mirror piece. AddItemMirror sets the flag that Loc_05.Hint counts as one of the
 * three mirror pieces.
 */
using UnityEngine;
using System;

public class Loc_05_z2_knight : ZoomBase
{

    public void AddItemMirror()
    {
        Gamepoint.Check("loc05_zm02_add_Item_mirror");
    }

    public void UsedSword()
    {
        if (CursorItem("Item_sword"))
        {
            // A second attempt while holding the sword does nothing, and no hint line is shown
            // because the else-if is not reached.
            if (!Gamepoint.Checked("loc05_zm02_used_Item_sword"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc05_zm02_used_Item_sword");
                ItemMirrorShow();
                AudioManager.Instance.CreateSoundAudioSource("audio/use_sword", 0.8f);
            }

        }
        else if (!Gamepoint.Checked("loc05_zm02_used_Item_sword"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_zm02_use_Item_sword");
        }
    }

    public void UsedHelmet()
    {
        if (CursorItem("Item_helmet"))
        {
            if (!Gamepoint.Checked("loc05_zm02_used_Item_helmet"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc05_zm02_used_Item_helmet");
                ItemMirrorShow();
                AudioManager.Instance.CreateSoundAudioSource("audio/use_helmet", 0.8f);
            }
        }
        else if (!Gamepoint.Checked("loc05_zm02_used_Item_helmet"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_zm02_use_Item_helmet");
        }
    }

    /// <summary>
    /// Checks both flags, so only the second of the two item uses starts the reveal.
    /// </summary>
    private void ItemMirrorShow()
    {
        if (Gamepoint.Checked("loc05_zm02_used_Item_helmet") && Gamepoint.Checked("loc05_zm02_used_Item_sword"))
        {
            AddTimer(0.5f, () =>
                      {
                          FadeIn("z2_fingers", 0.5f);
                      });
        }
    }

    public void BbtMirror()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc05_zm02_add_Item_mirror");
    }

    /// <summary>
    /// Checks sword, then helmet, then the mirror pickup, as in the zn_2 branches of Loc_05.Hint;
    /// otherwise it shows the close-zoom line.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
        if (Gamepoint.Checked("loc06_ZT_Sword_add_item_sword") && !Gamepoint.Checked("loc05_zm02_used_Item_sword"))
        {
            UIHintController.Instance.HintInventory("Item_sword", "Use_item_sword");
        }
        else if (Gamepoint.Checked("loc06_HO_WIN_Add_item_littleHelmet_zt") && !Gamepoint.Checked("loc05_zm02_used_Item_helmet"))
        {
            UIHintController.Instance.HintInventory("Item_helmet", "Use_item_helmet");
        }
        else if (Gamepoint.Checked("loc05_zm02_used_Item_helmet") && Gamepoint.Checked("loc05_zm02_used_Item_sword") && !Gamepoint.Checked("loc05_zm02_add_Item_mirror"))
        {
            UIHintController.Instance.Hint("ITEM_mirror");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
