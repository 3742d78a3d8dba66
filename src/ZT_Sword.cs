/*
 * Runs the sword counterpart of the helmet close-up. Start sizes the sword from its potion flag.
 * UseItemGrowthPotion plays the growth animation with input off; 4.5 seconds later it turns input
 * back on and clicks the sword item for the player. DelItemGrowthPotion applies the same
 * both-flags rule as ZT_Helmet to the shared potion.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ZT_Sword : ZoomBase
{
    [SerializeField]
    private Animator _animatorSword;

    [SerializeField]
    private GameObject _sword;

    [SerializeField]
    private ItemBase _itemSword;

    public void AddItemSword()
    {
        this.ZoomToolItem.DestroyItem();
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
        base.Gamepoint.Check("loc06_ZT_Sword_add_item_sword");
        // Both location prefixes are flagged, so checks keyed to either one see the sword as
        // taken.
        base.Gamepoint.Check("loc05_ZT_Sword_add_item_sword");
    }

    /// <summary>
    /// Clicks with no delay; the potion timer calls it once the animation time has passed.
    /// </summary>
    public void AvtoClick()
    {
        this._itemSword.OnLeftPointerClick();
    }

    public void DelItemGrowthPotion()
    {
        // The potion is destroyed only when the helmet and the sword have both used it; otherwise
        // Drop(null) is called on it.
        if (base.Gamepoint.Checked("loc06_ZT_Helmet_used_item_growth_potion") && base.Gamepoint.Checked("loc06_ZT_Sword_used_item_growth_potion"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
        else
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Branch order: use the potion, then take the sword, then the close-zoom message.
        if (base.Gamepoint.Checked("loc05_MG_Book_add_Item_growth_potion") && !base.Gamepoint.Checked("loc06_ZT_Sword_used_item_growth_potion"))
        {
            UIHintController.Instance.HintInventory("Item_growth_potion", "USE_ItemGrowthPotion");
        }
        else if (base.Gamepoint.Checked("loc06_ZT_Sword_used_item_growth_potion") && !base.Gamepoint.Checked("loc06_ZT_Sword_add_item_sword"))
        {
            UIHintController.Instance.Hint("ITEM_Sword");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }

    private void Start()
    {
        base.Start();
        if (!base.Gamepoint.Checked("loc06_ZT_Sword_used_item_growth_potion"))
        {
            // The sword stays at half scale until the potion flag is set; z scale is 0 in both
            // cases.
            this._sword.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
            return;
        }
        this._sword.transform.localScale = new Vector3(1f, 1f, 0f);
    }

    public void UseItemGrowthPotion()
    {
        if (base.CursorItem("Item_growth_potion"))
        {
            base.Gamepoint.Check("loc06_ZT_Sword_used_item_growth_potion");
            this._animatorSword.enabled = true;
            this._animatorSword.Play("Loc_ZT_LittleSword_sword");
            UIController.Instance.controlEnabled = false;
            // The potion is shared with the helmet close-up: it is used up only once both have used it.
            this.DelItemGrowthPotion();
            // After 4.5 seconds input is turned back on, and then the sword is clicked
            // automatically.
            base.AddTimer(4.5f, delegate
            {
                UIController.Instance.controlEnabled = true;
                this.AvtoClick();
            });
            AudioManager.Instance.CreateSoundAudioSource("audio/ZT_use_grow_potion", 0.8f, false, 0f, 0f, 0f);
            return;
        }
        // Without the potion, the prompt is shown only until the sword has used it.
        if (!base.Gamepoint.Checked("loc06_ZT_Sword_used_item_growth_potion"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc06_ZT_Sword_use_item_growth_potion");
        }
    }
}
