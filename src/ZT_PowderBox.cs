/*
 * Handles a close-up of a box. UseBoxOpen fades in the opened state once, after which the unicorn
 * head can be taken. Taking it destroys the tool item and clicks the opened box item for the
 * player 0.2 seconds later. AddPowderBox closes the zoom, hides the opened sprite and flags the
 * box as taken.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ZT_PowderBox : ZoomBase
{
    [SerializeField]
    private ItemBase _openedPuffbox;

    public void AddPowderBox()
    {
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
        base.FadeOut("opened", 0.5f);
        base.Gamepoint.Check("loc01_zt01_add_item_PowderBox");
    }

    public void AddUnicornHeadPicked()
    {
        base.Gamepoint.Check("loc01_zt01_add_item_unicorn_head");
        this.ZoomToolItem.DestroyItem();
        // The short delay lets the head pickup finish before the opened box item is clicked.
        base.AddTimer(0.2f, delegate
        {
            this._openedPuffbox.OnLeftPointerClick();
        });
    }

    protected override void Hint(object sender, EventArgs e)
    {
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom && base.gameObject && UIController.Instance.UiZoomController.CurrentOpenedZoom.gameObject.name == base.gameObject.name)
        {
            // Each branch returns early so only one hint shows; once the second test is reached,
            // its open-flag check is always true.
            if (!base.Gamepoint.Checked("loc01_zt01_open"))
            {
                UIHintController.Instance.Hint("USE_open_puffbox");
                return;
            }
            if (!base.Gamepoint.Checked("loc01_zt01_add_item_unicorn_head") && base.Gamepoint.Checked("loc01_zt01_open"))
            {
                UIHintController.Instance.Hint("ITEM_unicorn_head");
                return;
            }
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }

    public void UseBoxOpen()
    {
        // The open flag makes this run once only; later clicks do nothing.
        if (!base.Gamepoint.Checked("loc01_zt01_open"))
        {
            base.FadeIn("opened", 0.5f);
            base.FadeOut("powder", 0.5f);
            UIController.Instance.UIBBTController.ShowBBT("id_loc01_zt01_open_WOW");
            base.Gamepoint.Check("loc01_zt01_open");
        }
    }
}
