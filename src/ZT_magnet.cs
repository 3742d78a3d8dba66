/*
 * Handles a close-up where clicking a magnet swaps its up sprite for its down sprite, and using
 * Item_coolRibbon flags the ribbon and has the long magnet item clicked for the player after 0.6
 * seconds. ClickMagnet covers both a plain click and a click with the ribbon held.
 * UsedItemCoolRibbon covers only the ribbon. AddItemLongMagnet flags the taken magnet under two
 * location prefixes and closes the zoom. Hint leads from click to ribbon to magnet.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ZT_magnet : ZoomBase
{
    [SerializeField]
    private ItemBase _itemMagnet;

    public void AddAvtoClickItem()
    {
        base.AddTimer(0.6f, delegate
        {
            this._itemMagnet.OnLeftPointerClick();
        });
    }

    public void AddItemLongMagnet()
    {
        base.Gamepoint.Check("loc08_ZT_Magnet_add_LongMagnet");
        base.Gamepoint.Check("loc07_ZT_Magnet_add_LongMagnet");
        this.ZoomToolItem.DestroyItem();
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
    }

    public void ClickMagnet()
    {
        // With the ribbon held, one click does both steps: the magnet swaps in 0.2 seconds and the
        // ribbon fades in.
        if (base.CursorItem("Item_coolRibbon"))
        {
            base.FadeIn("zt_magnet_down", 0.2f);
            base.FadeOut("zt_magnet_up", 0.2f);
            base.FadeIn("zt_ribbon", 0.5f);
            base.Gamepoint.Check("loc08_ZT_Magnet_Click");
            base.Gamepoint.Check("loc08_ZT_Magnet_used_Item_coolRibbon");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            this.AddAvtoClickItem();
        }
        else if (!base.CursorItem("Item_coolRibbon"))
        {
            base.FadeIn("zt_magnet_down", 0.5f);
            base.FadeOut("zt_magnet_up", 0.5f);
            base.Gamepoint.Check("loc08_ZT_Magnet_Click");
        }
        // The magnet sound plays on both paths.
        AudioManager.Instance.CreateSoundAudioSource("audio/ZT_magnet_open", 0.8f, false, 0f, 0f, 0f);
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Branch order: click the magnet, then use the ribbon once it has been picked up, then
        // take the magnet, then the close-zoom message.
        if (!base.Gamepoint.Checked("loc08_ZT_Magnet_Click"))
        {
            UIHintController.Instance.Hint("CLICK_Magnet");
        }
        else if (base.Gamepoint.Checked("loc07_zm01_add_item_CoolRibon") && base.Gamepoint.Checked("loc08_ZT_Magnet_Click") && !base.Gamepoint.Checked("loc08_ZT_Magnet_used_Item_coolRibbon"))
        {
            UIHintController.Instance.HintInventory("Item_coolRibbon", "USE_ItemCoolRibbon");
        }
        else if (base.Gamepoint.Checked("loc08_ZT_Magnet_used_Item_coolRibbon") && !base.Gamepoint.Checked("loc08_ZT_Magnet_add_LongMagnet"))
        {
            UIHintController.Instance.Hint("ITEM_LongMagnet");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }

    public void UsedItemCoolRibbon()
    {
        if (base.CursorItem("Item_coolRibbon"))
        {
            // This path sets only the ribbon flag, not the click flag, and fades no sprites.
            AudioManager.Instance.CreateSoundAudioSource("audio/ZT_use_ribbon", 0.8f, false, 0f, 0f, 0f);
            base.Gamepoint.Check("loc08_ZT_Magnet_used_Item_coolRibbon");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            this.AddAvtoClickItem();
            return;
        }
        // Without the ribbon, the prompt is shown only until the ribbon has been used.
        if (!base.Gamepoint.Checked("loc08_ZT_Magnet_used_Item_coolRibbon"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc08_ZT_Magnet_use_Item_coolRibbon");
        }
    }
}
