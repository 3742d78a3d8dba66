/*
 * Handles a close-up where a growth potion enlarges a helmet that is then collected. Start sets
 * the helmet to half scale until the potion flag is set, then full scale, so reopening the zoom
 * shows the right size. Using the potion plays the growth animation and turns input off, and
 * EndAnim turns it back on. The potion is shared with ZT_Sword: DelItemGrowthPotion destroys it
 * only after both close-ups have used it, and otherwise calls Drop(null).
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ZT_Helmet : ZoomBase
{
    [SerializeField]
    private Animator _animatorHelmet;

    [SerializeField]
    private GameObject _helmet;

    [SerializeField]
    private ItemBase _itemHelmet;

    public void AddAvtoClickItem()
    {
        // The helmet item is clicked for the player after 0.7 seconds.
        base.AddTimer(0.7f, delegate
        {
            this._itemHelmet.OnLeftPointerClick();
        });
    }

    public void AddItemHelmet()
    {
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
        base.Gamepoint.Check("loc06_ZT_Helmet_add_item_helmet");
        this.ZoomToolItem.DestroyItem();
    }

    public void DelItemGrowthPotion()
    {
        // Example: if the sword has not used the potion yet, the second flag is false, so the
        // potion goes through Drop(null) and is not destroyed.
        if (base.Gamepoint.Checked("loc06_ZT_Helmet_used_item_growth_potion") && base.Gamepoint.Checked("loc06_ZT_Sword_used_item_growth_potion"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
        else
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
        }
    }

    public void EndAnim()
    {
        // Turns back on the input that UseItemGrowthPotion turned off.
        UIController.Instance.controlEnabled = true;
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Branch order: use the potion, then take the helmet, then the close-zoom message.
        if (base.Gamepoint.Checked("loc05_MG_Book_add_Item_growth_potion") && !base.Gamepoint.Checked("loc06_ZT_Helmet_used_item_growth_potion"))
        {
            UIHintController.Instance.HintInventory("Item_growth_potion", "USE_ItemGrowthPotion");
        }
        else if (base.Gamepoint.Checked("loc06_ZT_Helmet_used_item_growth_potion") && !base.Gamepoint.Checked("loc06_ZT_Helmet_add_item_helmet"))
        {
            UIHintController.Instance.Hint("ITEM_ItemHelmet");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }

    private void Start()
    {
        // ZoomBase's Start runs first, then the helmet is sized from the saved flag.
        base.Start();
        if (!base.Gamepoint.Checked("loc06_ZT_Helmet_used_item_growth_potion"))
        {
            // Only x and y change between the two sizes; z scale is 0 in both.
            this._helmet.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
            return;
        }
        this._helmet.transform.localScale = new Vector3(1f, 1f, 0f);
    }

    public void UseItemGrowthPotion()
    {
        if (base.CursorItem("Item_growth_potion"))
        {
            // The flag must be set before DelItemGrowthPotion, which reads it to decide whether to
            // destroy the potion.
            base.Gamepoint.Check("loc06_ZT_Helmet_used_item_growth_potion");
            UIController.Instance.UIBBTController.ShowBBT("id_loc06_ZT_Helmet_used_item_helmet_WOW");
            this.DelItemGrowthPotion();
            this._animatorHelmet.enabled = true;
            this._animatorHelmet.Play("Loc_ZT_Helmet");
            // Input stays off until EndAnim runs.
            UIController.Instance.controlEnabled = false;
        }
    }
}
