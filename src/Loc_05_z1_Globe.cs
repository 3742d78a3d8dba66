/*
 * Globe zoom in Loc_05. Using the globe consumes it and, after 0.5 seconds, swaps in the opened
 * globe, revealing the mirror piece and little boot pickups. Using the scissors locks input for
 * 3.5 seconds while their animation plays, and sets the flag that the bride bottom hint depends
 * on. Hint checks the same conditions, in the same order, as the zn_1 branches of Loc_05.Hint.
 */
using UnityEngine;
using System;

public class Loc_05_z1_Globe : ZoomBase
{
    [SerializeField]
    private Animator _animation;

    public void AddItemMirror_globe()
    {
        // Fades out the pickup and sets the flag that Loc_05.Hint and this Hint read.
        FadeOut("z1_item_mirror_puzzle_part", 0.5f);
        Gamepoint.Check("loc05_zm01_add_item_mirror_puzzle_part");
    }

    public void AddItemLittleBoot()
    {
        FadeOut("z1_item_little_boot", 0.5f);
        Gamepoint.Check("loc05_zm01_add_Item_little_boot");
    }

    public void AddItemBrideBottom()
    {
        Gamepoint.Check("loc05_zm01_add_brideBottom");
    }

    public void UsedScissors()
    {
        // Each successful use plays the animation and sets the flag. Without a match, the hint
        // line shows only until the scissors have been used here.
        if (CursorItem("Item_scissors"))
        {
            UIController.Instance.controlEnabled = false;
            Gamepoint.Check("loc05_zm01_used_Item_scissors");

            _animation.enabled = true;
            _animation.Play("Loc_05_zm_1_Scissors");
            // Called after the flag is set, so this zoom's condition in RemoveItemScissors is
            // already true.
            RemoveItemScissors();

            AddTimer(3.5f, () => { UIController.Instance.controlEnabled = true; });

            AudioManager.Instance.CreateSoundAudioSource("audio/use_scissors_globe", 0.8f);

        }
        else if (!Gamepoint.Checked("loc05_zm01_used_Item_scissors"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_zm01_use_Item_scissors");
        }
    }

    /// <summary>
    /// The scissors are consumed only when this zoom, the loc04 zoom and the loc06 clippers use are
    /// all flagged. Otherwise they drop back into the inventory for the remaining uses.
    /// </summary>
    private void RemoveItemScissors()
    {
        if (Gamepoint.Checked("loc05_zm01_used_Item_scissors") && Gamepoint.Checked("loc04_zm01_used_Item_scissors") && Gamepoint.Checked("loc06_zm02_used_Item_clippers"))
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        else
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
    }

    public void UsedGlobe()
    {
        if (CursorItem("Item_globe"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc05_zm01_used_Item_globe");

            AudioManager.Instance.CreateSoundAudioSource("audio/use_key_globe", 0.8f);
            // Input stays locked for the 0.5-second delay before the swap and comes back in the
            // timer.
            UIController.Instance.controlEnabled = false;
            AddTimer(0.5f, () =>
                        {
                            FadeIn("z1_open", 0.5f);
                            FadeIn("z1_item_mirror_puzzle_part", 0.5f);
                            FadeIn("z1_item_little_boot", 0.5f);
                            FadeIn("globe_open", 0.5f);
                            FadeIn("USE_globe_02", 0.5f);

                            FadeOut("globe", 0.5f);
                            FadeOut("USE_globe_01", 0.5f);
                            UIController.Instance.controlEnabled = true;
                        });
        }
        else if (!Gamepoint.Checked("loc05_zm01_used_Item_globe"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_zm01_use_Item_globe");
        }
    }

    /// <summary>
    /// Gives input back; the scissors timer also does this after 3.5 seconds.
    /// </summary>
    public void EndAnim()
    {

        UIController.Instance.controlEnabled = true;
    }
    /// <summary>
    /// Gives the first matching hint in the order globe, mirror piece, boot, scissors, bride
    /// bottom; otherwise it shows the close-zoom line.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
        if (Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_globe") && !Gamepoint.Checked("loc05_zm01_used_Item_globe"))
        {
            UIHintController.Instance.HintInventory("Item_globe", "Use_Globe");
        }
        else if (Gamepoint.Checked("loc05_zm01_used_Item_globe") && !Gamepoint.Checked("loc05_zm01_add_item_mirror_puzzle_part"))
        {
            UIHintController.Instance.Hint("ITEM_mirror_globe");
        }
        else if (Gamepoint.Checked("loc05_zm01_used_Item_globe") && !Gamepoint.Checked("loc05_zm01_add_Item_little_boot"))
        {
            UIHintController.Instance.Hint("ITEM_little_boot");
        }
        else if (Gamepoint.Checked("loc06_add_ItemScissors") && !Gamepoint.Checked("loc05_zm01_used_Item_scissors"))
        {
            UIHintController.Instance.HintInventory("Item_scissors", "Use_scissors");
        }
        else if (Gamepoint.Checked("loc05_zm01_used_Item_scissors") && !Gamepoint.Checked("loc05_zm01_add_brideBottom"))
        {
            UIHintController.Instance.Hint("ITEM_brideBottom");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
