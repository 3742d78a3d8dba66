/*
 * Handles a desk zoom where the scissors cut the notes free, after which the note and the piano
 * key can be taken. Each action records a Gamepoint flag, and the hint handler walks those flags
 * in order to suggest the next step.
 */
using UnityEngine;
using System;

/// <summary>
/// Desk zoom: a piano key and a note freed with scissors. The zoom closes by itself once both
/// flags are set.
/// </summary>
public class Loc_04_z1_Desk : ZoomBase
{
    [SerializeField]
    private Animator _animatorScissors;

    public void ITEM_piano_key()
    {
        FadeOut("z1_piano_key", 0.5f);
        Gamepoint.Check("loc04_zm1_piano_key");
        // Both pickup methods run the same two-flag check, so whichever item is taken last
        // closes the zoom.
        if (Gamepoint.Checked("loc04_zm1_add_Item_note_01") && Gamepoint.Checked("loc04_zm1_piano_key"))
        {
            AddTimer(0.5f, () => { UIController.Instance.UiZoomController.ButtonCloseZoom(); });
        }
    }

    public void AddItemNote()
    {
        FadeOut("z1_notes", 0.5f);
        Gamepoint.Check("loc04_zm1_add_Item_note_01");
        if (Gamepoint.Checked("loc04_zm1_add_Item_note_01") && Gamepoint.Checked("loc04_zm1_piano_key"))
        {
            AddTimer(0.5f, () => { UIController.Instance.UiZoomController.ButtonCloseZoom(); });
        }
    }
    public void UseNotes()
    {
        if (CursorItem("Item_scissors"))
        {
            Gamepoint.Check("loc04_zm01_used_Item_scissors");
            // The animator is enabled before Play, and control stays off until EndAnim turns it
            // back on.
            _animatorScissors.enabled = true;
            _animatorScissors.Play("Loc_04_Animations_Scissors_Use");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_scissors", 0.8f, false);
            UIController.Instance.controlEnabled = false;
            // The flag above is set first, so RemoveItemScissors counts this use.
            RemoveItemScissors();
        }
        else if (!Gamepoint.Checked("loc04_zm01_used_Item_scissors"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_zm01_use_Item_scissors");
        }
    }

    private void RemoveItemScissors()
    {
        // The scissors are destroyed only once they have been used in locations 4 and 5 and the
        // clippers in location 6; otherwise Drop is called instead.
        if (Gamepoint.Checked("loc05_zm01_used_Item_scissors") && Gamepoint.Checked("loc04_zm01_used_Item_scissors") && Gamepoint.Checked("loc06_zm02_used_Item_clippers"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
        else
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
        }
    }
    public void EndAnim()
    {
        UIController.Instance.controlEnabled = true;
    }
    protected override void Hint(object sender, EventArgs e)
    {
        if (!Gamepoint.Checked("loc04_zm1_piano_key"))
        {
            UIHintController.Instance.Hint("ITEM_piano_key");
        }
        else if (Gamepoint.Checked("loc06_add_ItemScissors") && !Gamepoint.Checked("loc04_zm01_used_Item_scissors"))
        {
            // The scissors hint appears only after they were picked up in location 6 and before
            // they are used here.
            UIHintController.Instance.HintInventory("Item_scissors", "Use_Notes");
        }
        else if (Gamepoint.Checked("loc04_zm01_used_Item_scissors") && !Gamepoint.Checked("loc04_zm1_add_Item_note_01"))
        {
            UIHintController.Instance.Hint("ITEM_note");
        }
        else
        {
            // When every step is done, the hint suggests closing the zoom.
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
