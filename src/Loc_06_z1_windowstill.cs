/*
 * Handles the window-still zoom. Item pickups and the telescope click check progress flags. Using
 * the screwdriver plays an animation while player control is off. Hint picks the next goal from
 * the same flags in order.
 */
using System;
using UnityEngine;

public class Loc_06_z1_windowstill : ZoomBase
{
	[SerializeField]
	Animator _animatorScrewdriver;

	public void AddItemNet ()
	{
        Gamepoint.Check("loc06_zm01_add_Item_net");
        Gamepoint.Check ("loc06_end_Item_net_Marker");
    }

	public void AddItemMirrorPuzzlePart ()
	{
        Gamepoint.Check("loc06_zm01_add_Item_mirror_puzzle_part");
    }

	public void ClockTelescope ()
	{
        FadeIn ("z1_without_cap", 0.5f);
        FadeIn ("z1_cap", 0.5f);
        FadeIn ("z1_mirrow", 0.5f);
        FadeIn ("glass_without_cap", 0.5f);
        Gamepoint.Check ("loc06_zm01_CLICK_telescope");
        AudioManager.Instance.CreateSoundAudioSource ("audio/click_telescope", 0.8f, false);
    }

	public void UsedScrewdriver ()
	{
		// With the screwdriver on the cursor, the animation replays on every use. The item is
		// destroyed, the flag checked and the sound played only on the first use. Control is then
		// locked for 3 seconds, after which the animator is disabled again.
		if (CursorItem ("Item_screwdriver")) {
			_animatorScrewdriver.enabled = true;
            _animatorScrewdriver.Play ("Loc_06_z1_windowstill_Screw");
            if(!Gamepoint.Checked("loc06_zm02_used_Item_screwdriver"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc06_zm02_used_Item_screwdriver");
                AudioManager.Instance.CreateSoundAudioSource ("audio/use_screwdriver", 0.8f, false);
            }

            UIController.Instance.controlEnabled = false;

            AddTimer (3f, () =>
            {
                _animatorScrewdriver.enabled = false;
                UIController.Instance.controlEnabled = true;
            });

		} else if (!Gamepoint.Checked ("loc06_zm02_used_Item_screwdriver")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc06_zm01_use_Item_screwdriver");
		}
	}

    public void BbtTelescop()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc06_zm01_Click_telescope");
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // Branches follow goal order, and the first unmet goal is hinted. When all four goals are
        // met, the zoom shows the id_close_zoom BBT instead.
        if (!Gamepoint.Checked("loc06_zm01_add_Item_net"))
        {
            UIHintController.Instance.Hint("ITEM_net");
        }
        else if (Gamepoint.Checked("loc05_add_Item_screwdriver") && !Gamepoint.Checked("loc06_zm02_used_Item_screwdriver"))
        {
            UIHintController.Instance.HintInventory("Item_screwdriver", "Use_screwdriver");
        }
        else if (Gamepoint.Checked("loc06_zm02_used_Item_screwdriver") && !Gamepoint.Checked("loc06_zm01_CLICK_telescope"))
        {
            UIHintController.Instance.Hint("CLICK_telescope");
        }
        else if (Gamepoint.Checked("loc06_zm01_CLICK_telescope") && !Gamepoint.Checked("loc06_zm01_add_Item_mirror_puzzle_part"))
        {
            UIHintController.Instance.Hint("ITEM_mirror_puzzle_part");
        }


        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
