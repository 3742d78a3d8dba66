/*
 * Runs a close-up where the metal sponge is used on a coin, an animation plays, and the coin is
 * then collected. Gamepoint flags record each step, and Hint reads them in order to choose the
 * next hint. AddAvtoClickItem clicks the coin for the player after 0.7 seconds.
 */
using DG.Tweening;
using SmartLocalization;
using System;
using UnityEngine;

public class ZT_Coin : ZoomBase
{
    [SerializeField]
    private Animator _animatorCoin;

    [SerializeField]
    private ItemBase _itemCoin;

    public void AddAvtoClickItem()
    {
        base.AddTimer(0.7f, delegate
        {
            this._itemCoin.OnLeftPointerClick();
        });
    }

    public void AddItemCoin()
    {
        base.Gamepoint.Check("loc07_ZT_Coin_add_Item_coin");
        this.ZoomToolItem.DestroyItem();
        // Closing waits 0.5 seconds and then checks again that this zoom is still open, so a zoom
        // opened in the meantime is not closed.
        base.AddTimer(0.5f, delegate
        {
            if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
            {
                UIController.Instance.UiZoomController.ButtonCloseZoom();
            }
        });
    }

    /// <summary>
    /// UseItemMetalSponge calls this right after it sets the flag, so on that path the held item is
    /// destroyed every time.
    /// </summary>
    public void DelItemMetalSponge()
    {
        // The sponge is used up once the coin has been cleaned with it.
        if (base.Gamepoint.Checked("loc07_ZT_Coin_used_Item_metal_sponge"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Hint order: use the sponge, then take the coin, then the close-zoom message.
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom && base.gameObject && UIController.Instance.UiZoomController.CurrentOpenedZoom.gameObject.name == base.gameObject.name)
        {
            if (base.Gamepoint.Checked("loc02_zm03_add_Item_metal_sponge") && !base.Gamepoint.Checked("loc07_ZT_Coin_used_Item_metal_sponge"))
            {
                UIHintController.Instance.HintInventory("Item_metal_sponge", "USE_ItemMetalSponge");
            }
            else if (base.Gamepoint.Checked("loc07_ZT_Coin_used_Item_metal_sponge") && !base.Gamepoint.Checked("loc07_ZT_Coin_add_Item_coin"))
            {
                UIHintController.Instance.Hint("ITEM_Coin");
            }
            else
            {
                UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
            }
        }
    }

    public void UseItemMetalSponge()
    {
        if (base.CursorItem("Item_metal_sponge"))
        {
            // The flag must be set before DelItemMetalSponge runs, because that method reads it.
            base.Gamepoint.Check("loc07_ZT_Coin_used_Item_metal_sponge");
            this.DelItemMetalSponge();
            this._animatorCoin.Play("Loc_ZT_Coin");
        }
        else if (!base.Gamepoint.Checked("loc07_ZT_Coin_used_Item_metal_sponge"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc07_ZT_Coin_use_Item_metal_sponge");
        }
    }
}
