/*
 * Drives a close-up where the Item_brideBottom inventory item is used, a paper note is opened and
 * closed, and the silver powder item is collected. Each step sets a Gamepoint flag. Both the
 * action handlers and Hint read these flags, so Hint picks the first step whose prerequisite is
 * set and whose own flag is not. AddAvtoClickItem clicks the powder item for the player after 0.3
 * seconds.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ZT_Bride : ZoomBase
{
    [SerializeField]
    private ItemBase _itemSilverPowder;

    public void AddSilverPowder()
    {
        this.ZoomToolItem.DestroyItem();
        // Both the loc06 and loc05 flags are set, so checks keyed to either location see the
        // powder as taken.
        base.Gamepoint.Check("loc06_ZT_Bride_add_Item_silverPowder");
        base.Gamepoint.Check("loc05_ZT_Bride_add_Item_silverPowder");
        base.FadeOut("zt_fg", 0.5f);
        // The close button is pressed only when this zoom is the one currently shown, so calling
        // this while another zoom is open leaves that zoom alone.
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom == this)
        {
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        }
    }

    public void AddAvtoClickItem()
    {
        // The click is deferred by 0.3 seconds through ZoomBase's timer, and the delegate captures
        // this instance's powder item.
        base.AddTimer(0.3f, delegate
        {
            this._itemSilverPowder.OnLeftPointerClick();
        });
    }

    public void ClickCloseNarativ()
    {
        // Closing does nothing until the note has been opened, so the close flag cannot be set
        // before the open flag.
        if (base.Gamepoint.Checked("loc06_ZT_Bride_ClickOpenNarativ"))
        {
            // Both paper sprites fade out, so after closing neither the open note nor the closed
            // note is visible.
            base.FadeOut("zt_paper_open", 0.5f);
            base.FadeOut("zt_paper", 0.5f);
            base.Gamepoint.Check("loc06_ZT_Bride_ClickCloseNarativ");
            AudioManager.Instance.CreateSoundAudioSource("audio/ZT_cascet_paper_close", 0.8f, false, 0f, 0f, 0f);
        }
    }

    public void ClickOpenNarativ()
    {
        // There is no guard here, so a repeated click runs the fades again, checks the flag again
        // and replays the sound.
        base.FadeIn("zt_paper_open", 0.5f);
        base.FadeOut("zt_paper", 0.5f);
        base.Gamepoint.Check("loc06_ZT_Bride_ClickOpenNarativ");
        AudioManager.Instance.CreateSoundAudioSource("audio/ZT_cascet_paper_open", 0.8f, false, 0f, 0f, 0f);
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Hints respond only when the open zoom's GameObject has the same name as this one; the
        // two object tests come first, so the name comparison is never reached on a missing zoom.
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom && base.gameObject && UIController.Instance.UiZoomController.CurrentOpenedZoom.gameObject.name == base.gameObject.name)
        {
            // The else-if chain follows puzzle order: each branch needs the previous step's flag
            // and lacks its own, so only one hint is given, and once every step is done the
            // close-zoom message is shown.
            if (base.Gamepoint.Checked("loc05_zm01_add_brideBottom") && !base.Gamepoint.Checked("loc06_ZT_Bride_used_item_Item_brideBottom"))
            {
                UIHintController.Instance.HintInventory("Item_brideBottom", "USE_Item_brideBottom");
            }
            else if (base.Gamepoint.Checked("loc05_MG_Books_add_Item_brideTop") && base.Gamepoint.Checked("loc06_ZT_Bride_used_item_Item_brideBottom") && !base.Gamepoint.Checked("loc06_ZT_Bride_used_item_Item_brideTop"))
            {
                UIHintController.Instance.HintInventory("Item_brideTop", "USE_Item_brideTop");
            }
            else if (base.Gamepoint.Checked("loc06_ZT_Bride_used_item_Item_brideTop") && !base.Gamepoint.Checked("loc06_ZT_Bride_ClickOpenNarativ"))
            {
                UIHintController.Instance.Hint("CLICK_open_narativ");
            }
            else if (base.Gamepoint.Checked("loc06_ZT_Bride_ClickOpenNarativ") && !base.Gamepoint.Checked("loc06_ZT_Bride_ClickCloseNarativ"))
            {
                UIHintController.Instance.Hint("CLICK_close_narativ");
            }
            else if (base.Gamepoint.Checked("loc06_ZT_Bride_ClickCloseNarativ") && !base.Gamepoint.Checked("loc06_ZT_Bride_add_Item_silverPowder"))
            {
                UIHintController.Instance.Hint("ITEM_Item_silverPowder");
            }
            else
            {
                UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
            }
        }
    }

    public void UseItemBrideBottom()
    {
        // CursorItem tests the item held on the cursor by name, and only the bottom part is
        // accepted here.
        if (base.CursorItem("Item_brideBottom"))
        {
            base.FadeIn("zt_n_u", 0.5f);
            base.FadeIn("zt_n_d", 0.5f);
            base.Gamepoint.Check("loc06_ZT_Bride_used_item_Item_brideBottom");
            // The top-part flag is set along with the bottom one, so afterwards Hint's brideTop
            // branch cannot match and moves straight to the open-note step.
            base.Gamepoint.Check("loc06_ZT_Bride_used_item_Item_brideTop");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            AudioManager.Instance.CreateSoundAudioSource("audio/ZT_cascet_use_part", 0.8f, false, 0f, 0f, 0f);
            // The opening sound follows the use-part sound by one second.
            base.AddTimer(1f, delegate
            {
                AudioManager.Instance.CreateSoundAudioSource("audio/ZT_cascet_open", 0.8f, false, 0f, 0f, 0f);
            });
        }
        else if (base.CursorItem("Item_brideTop"))
        {
            // Holding the top part only shows a message; nothing is flagged or consumed.
            UIController.Instance.UIBBTController.ShowBBT("id_loc06_ZT_Bride_use_Item_brideTop_NOT");
        }
        else if (!base.Gamepoint.Checked("loc06_ZT_Bride_used_item_Item_brideBottom"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc06_ZT_Bride_use_Item_brideBottom");
        }
    }
}
