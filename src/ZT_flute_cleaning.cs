/*
 * Runs a two-step flute-cleaning close-up. Using Item_cleaner plays a soap animation and sets a
 * flag that Start uses to show the sponge on later visits. Dragging the sponge plays the cleaning
 * animation, after which the violin music item can be taken. Both animations turn input off;
 * EndAnim turns it back on and StopAnim disables the animator. Hint highlights the _hint
 * transforms while the sponge step is pending.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZT_flute_cleaning : ZoomBase
{
    [SerializeField]
    private Animator _animFlute;

    [SerializeField]
    private GameObject _zt_sponge_soap;

    [SerializeField]
    private ItemBase _itemFute;

    [SerializeField]
    private List<Transform> _hint;

    private void Start()
    {
        base.Start();
        // When the zoom opens after the cleaner has been used, the sponge object is shown again;
        // otherwise its active state is left as the scene sets it.
        if (base.Gamepoint.Checked("loc05_ZT_Flute_Item_cleaner"))
        {
            this._zt_sponge_soap.SetActive(true);
        }
    }

    public void AddAvtoClickFlute()
    {
        // Clicks the flute item at once, with no timer.
        this._itemFute.OnLeftPointerClick();
    }

    public void AddMusicViolin()
    {
        base.Gamepoint.Check("loc05_ZT_Flute_Cleaning_add_Item_MusicViolin");
        // Both location prefixes are flagged, and the zoom closes 0.5 seconds later if it is still
        // the one open.
        base.Gamepoint.Check("loc04_ZT_Flute_Cleaning_add_Item_MusicViolin");
        this.ZoomToolItem.DestroyItem();
        base.AddTimer(0.5f, delegate
        {
            if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
            {
                UIController.Instance.UiZoomController.ButtonCloseZoom();
            }
        });
    }

    public void BbtCleaner()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc05_ZT_Flute_used_Item_cleaner");
    }

    public void BbtSponge()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc05_ZT_Flute_BbtSponge");
    }

    public void EndAnim()
    {
        UIController.Instance.controlEnabled = true;
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // The sponge step is tested first: after the cleaner is used, HintHO highlights the _hint
        // transforms until the sponge has been dragged.
        if (base.Gamepoint.Checked("loc05_ZT_Flute_Item_cleaner") && !base.Gamepoint.Checked("loc05_ZT_Flute_zt_Drag_sponge"))
        {
            UIHintController.Instance.HintHO(this._hint);
        }
        else if (base.Gamepoint.Checked("loc06_zm02_add_Item_cleaner") && !base.Gamepoint.Checked("loc05_ZT_Flute_Item_cleaner"))
        {
            UIHintController.Instance.HintInventory("Item_cleaner", "USE_Item_cleaner");
        }
        else if (base.Gamepoint.Checked("loc05_ZT_Flute_zt_Drag_sponge") && !base.Gamepoint.Checked("loc05_ZT_Flute_Cleaning_add_Item_MusicViolin"))
        {
            UIHintController.Instance.Hint("ITEM_MusicViolin");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }

    public void StopAnim()
    {
        this._animFlute.enabled = false;
    }

    public void USE_DragSponge()
    {
        // zt_Drag_sponge is matched here as a cursor item name.
        if (base.CursorItem("zt_Drag_sponge"))
        {
            base.Gamepoint.Check("loc05_ZT_Flute_zt_Drag_sponge");
            // The animator is enabled before Play because the cleaner timer and StopAnim switch it
            // off.
            this._animFlute.enabled = true;
            this._animFlute.Play("Loc_ZT_flute_cleaning_Sponge");
            AudioManager.Instance.CreateSoundAudioSource("audio/ZT_clean_fluite", 0.8f, false, 0f, 0f, 0f);
            // Input stays off until EndAnim runs.
            UIController.Instance.controlEnabled = false;
            return;
        }
        // Cleaner used but sponge not held: show the ready message and stop.
        if (base.Gamepoint.Checked("loc05_ZT_Flute_Item_cleaner"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_ZT_Flute_Sponge_Ready");
            return;
        }
        // This is reached only when the cleaner flag is unset, so the sponge flag alone decides.
        if (!base.Gamepoint.Checked("loc05_ZT_Flute_zt_Drag_sponge") && !base.Gamepoint.Checked("loc05_ZT_Flute_Item_cleaner"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_ZT_Flute_zt_Drag_sponge");
        }
    }

    public void UseItemCleaner()
    {
        if (base.CursorItem("Item_cleaner"))
        {
            base.Gamepoint.Check("loc05_ZT_Flute_Item_cleaner");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            this._animFlute.enabled = true;
            this._animFlute.Play("Loc_ZT_flute_cleaning_Soaps");
            AudioManager.Instance.CreateSoundAudioSource("audio/ZT_use_cleaner", 0.8f, false, 0f, 0f, 0f);
            // The animator is switched off after 4.6 seconds; input is not turned back on here.
            base.AddTimer(4.6f, delegate
            {
                this._animFlute.enabled = false;
            });
            UIController.Instance.controlEnabled = false;
            return;
        }
        // Without the cleaner, the same sponge prompt is shown until the cleaner has been used.
        if (!base.Gamepoint.Checked("loc05_ZT_Flute_Item_cleaner"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_ZT_Flute_zt_Drag_sponge");
        }
    }
}
