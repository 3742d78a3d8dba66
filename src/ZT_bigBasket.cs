/*
 * Runs a close-up where several items are placed into a basket, each one described by an
 * ItemsInBucket entry in the serialized list. UedItems and UedItemsNonBBT match the held item
 * against the list, set the entry's flag, swap its sprites and pass on to DellItem. DellItem
 * destroys the held item and, once every entry's flag is set, has ItemFullBasket click the full
 * basket for the player. Taking the full basket adds a task and closes the zoom. The Bbt methods
 * turn away specific wrong items with a message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZT_bigBasket : ZoomBase
{
    [Serializable]
    public class ItemsInBucket
    {
        public string _cursorItemIB;

        public string _gamepointIB;

        public string _fadeOutItemIB;

        public string _fadeInItemIB;
    }

    [SerializeField]
    private ItemBase _item_FullBasket;

    [SerializeField]
    private List<ItemsInBucket> _listItemBucket;

    public void AddItemFullBasket()
    {
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
        base.Gamepoint.Check("loc10_ZT_bigBasket_add_item_FullBasket");
        // Adds the task before destroying the tool item and closing.
        UIController.Instance.UITaskController.AddTask("id_Task_06");
        this.ZoomToolItem.DestroyItem();
    }

    private void AddSound()
    {
        AudioManager.Instance.CreateSoundAudioSource("audio/used_item_basket", 0.8f, false, 0f, 0f, 0f);
    }

    public void BbtFabric()
    {
        if (base.CursorItem("Item_fabric"))
        {
            // For a wrong item, Drop(null) is called on it and a message is shown; nothing is
            // flagged.
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
            UIController.Instance.UIBBTController.ShowBBT("id_loc10_ZT_bigBasket_use_Item_wrongTheCloth");
        }
    }

    public void BbtNet()
    {
        if (base.CursorItem("Item_net"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
            UIController.Instance.UIBBTController.ShowBBT("id_loc10_ZT_bigBasket_use_Item_wrongTheNet");
        }
    }

    public void BbtRoseFabric()
    {
        if (base.CursorItem("Item_rose_fabric"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
            UIController.Instance.UIBBTController.ShowBBT("id_loc10_ZT_bigBasket_use_Item_wrongTheCloth");
        }
    }

    public void BbtWateringPotEmpty()
    {
        if (base.CursorItem("Item_WateringPotEmpty"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
            UIController.Instance.UIBBTController.ShowBBT("id_loc10_ZT_bigBasket_use_Item_WateringPotEmpty");
        }
    }

    private void CheckIventHint()
    {
    }

    /// <summary>
    /// Every accepted item is destroyed and plays a sound; the one that completes the list
    /// schedules the auto-click of the full basket.
    /// </summary>
    private void DellItem()
    {
        UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        this.AddSound();
        // Example: with three entries and two flags already set, placing the third makes
        // TrueForAll true and ItemFullBasket runs; earlier placements only destroy the item and
        // play the sound. Flags set elsewhere count too.
        if (this._listItemBucket.TrueForAll(current => this.Gamepoint.Checked(current._gamepointIB)))
        {
            this.ItemFullBasket();
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom && base.gameObject && UIController.Instance.UiZoomController.CurrentOpenedZoom.gameObject.name == base.gameObject.name)
        {
            // Each branch pairs a flag for an item picked up elsewhere with the basket's flag for
            // placing it, so the first item picked up but not placed gets the hint.
            if (base.Gamepoint.Checked("loc08_HO_WIN_Add_Item_candlelighter") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_candleLighter"))
            {
                UIHintController.Instance.HintInventory("Item_canLight", "USE_Item_canLight");
            }
            else if (base.Gamepoint.Checked("loc06_zm01_add_Item_net") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_hoopNet"))
            {
                UIHintController.Instance.HintInventory("Item_hoopNet", "USE_Item_hoopNet");
            }
            else if (base.Gamepoint.Checked("loc07_zm02_add_item_hoopNet") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_WateringPot"))
            {
                UIHintController.Instance.HintInventory("Item_WateringPot", "USE_Item_wateringPot");
            }
            else if (base.Gamepoint.Checked("loc09_ADD_item_Dress") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_dress"))
            {
                UIHintController.Instance.HintInventory("Item_dress", "USE_Item_dress");
            }
            else if (base.Gamepoint.Checked("loc09_zm01_add_Item_towel") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_towel"))
            {
                UIHintController.Instance.HintInventory("Item_towel", "USE_Item_towel");
            }
            else if (base.Gamepoint.Checked("loc07_ZT_Coin_add_Item_coin") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_coin"))
            {
                UIHintController.Instance.HintInventory("Item_coin", "USE_Item_coin");
            }
            else if (base.Gamepoint.Checked("loc09_add_Item_wine") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_wine"))
            {
                UIHintController.Instance.HintInventory("Item_wine", "USE_Item_wine");
            }
            else if (base.Gamepoint.Checked("loc09_zm02_add_Item_ringBox") && !base.Gamepoint.Checked("loc10_ZT_bigBasket_used_Item_ringBox"))
            {
                UIHintController.Instance.HintInventory("Item_ringBox", "USE_Item_ringBox");
            }
            else
            {
                UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
            }
        }
    }

    public void ItemFullBasket()
    {
        // Input is off for 0.3 seconds and is turned back on in the same callback, just before the
        // click.
        UIController.Instance.controlEnabled = false;
        base.AddTimer(0.3f, delegate
        {
            UIController.Instance.controlEnabled = true;
            this._item_FullBasket.OnLeftPointerClick();
        });
    }

    /// <summary>
    /// The _bbt message appears only when no entry matches the held item; a match returns at once,
    /// so each call places at most one entry.
    /// </summary>
    public void UedItems(string _bbt)
    {
        foreach (ZT_bigBasket.ItemsInBucket current in this._listItemBucket)
        {
            if (base.CursorItem(current._cursorItemIB))
            {
                base.Gamepoint.Check(current._gamepointIB);
                base.FadeOut(current._fadeOutItemIB, 0.5f);
                base.FadeIn(current._fadeInItemIB, 0.5f);
                this.DellItem();
                return;
            }
        }
        UIController.Instance.UIBBTController.ShowBBT(_bbt);
    }

    public void UedItemsNonBBT()
    {
        // Unlike UedItems, this keeps looping after a match and shows no message when nothing
        // matches.
        foreach (ZT_bigBasket.ItemsInBucket current in this._listItemBucket)
        {
            if (base.CursorItem(current._cursorItemIB))
            {
                base.Gamepoint.Check(current._gamepointIB);
                base.FadeOut(current._fadeOutItemIB, 0.5f);
                base.FadeIn(current._fadeInItemIB, 0.5f);
                this.DellItem();
            }
        }
    }
}
