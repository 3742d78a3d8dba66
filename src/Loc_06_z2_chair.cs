/*
 * Handles the chair zoom. Picking up the cleaner, note or book key, and using the clippers, each
 * check a flag only once. The zoom closes itself after both the cleaner and the book key are
 * taken. Hint walks the same flags in order.
 */
using System;
using UnityEngine;

public class Loc_06_z2_chair : ZoomBase
{
	[SerializeField]
	Animator _animatorScissors;

	public void AddItemCleaner ()
	{
		if (!Gamepoint.Checked ("loc06_zm02_add_Item_cleaner")) {
            Gamepoint.Check("loc06_zm02_add_Item_cleaner");
            // ExitAvtoCloseZoom runs after either pickup. It closes the zoom half a second later
            // only once both flags are checked, whichever pickup came second.
            ExitAvtoCloseZoom();
		}
	}

	public void AddItemBookKey ()
	{
		if (!Gamepoint.Checked ("loc06_zm02_add_Item_BookKey")) {
			_animatorScissors.enabled = false;
			Gamepoint.Check ("loc06_zm02_add_Item_BookKey");
            ExitAvtoCloseZoom();
		}
	}

	public void AddItemNote ()
	{
		if (!Gamepoint.Checked ("loc06_zm02_add_Item_Note")) {
			_animatorScissors.enabled = false;
			Gamepoint.Check ("loc06_zm02_add_Item_Note");
		}
	}

	public void UsedClippers ()
	{
		// The wire sprites swap on every use with the scissors on the cursor. The animation, item
		// removal, sound and 4-second control lock happen only on the first use.
		if (CursorItem ("Item_scissors")) {
			FadeIn ("z2_wires2", 0.5f);
            FadeOut("z2_wires1", 0.5f);
            if (!Gamepoint.Checked ("loc06_zm02_used_Item_clippers")) {
				Gamepoint.Check ("loc06_zm02_used_Item_clippers");
				_animatorScissors.enabled = true;
				_animatorScissors.Play ("Loc_06_z2_chair_Scissors");
                RemoveItemScissors();
                AudioManager.Instance.CreateSoundAudioSource ("audio/use_scissors", 0.8f, false);
                UIController.Instance.controlEnabled = false;

				AddTimer (4f, () =>
                {
                    UIController.Instance.controlEnabled = true;
                    _animatorScissors.enabled = false;
                });
			}

		} else if (!Gamepoint.Checked ("loc06_zm02_used_Item_clippers")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc06_zm02_use_Item_clippers");
		}
	}

    void RemoveItemScissors ()
    {
		// The scissors are destroyed only when this zoom's clipper flag and the loc04 and loc05
		// scissor-use flags are all checked. Otherwise Drop(null) is called on them. UsedClippers
		// checks its flag before calling here, so that flag is always set.
		if (Gamepoint.Checked ("loc05_zm01_used_Item_scissors") &&
		    Gamepoint.Checked ("loc04_zm01_used_Item_scissors") &&
		    Gamepoint.Checked ("loc06_zm02_used_Item_clippers")) {
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		} else {
			UIController.Instance.UIInventoryController.CurrentPickedObject.Drop (null);
		}
	}

	void ExitAvtoCloseZoom ()
	{
		if (Gamepoint.Checked ("loc06_zm02_add_Item_cleaner") &&
		    Gamepoint.Checked ("loc06_zm02_add_Item_BookKey")) {
			AddTimer (0.5f, () =>
			{
				UIController.Instance.UiZoomController.ButtonCloseZoom ();
			});
		}
	}

    protected override void Hint(object sender, EventArgs e)
    {
        // Goals are tested in order, and the first unmet one is hinted. The scissors hint needs
        // the location's scissors flag, not only an unmet clipper goal.
        if (!Gamepoint.Checked("loc06_zm02_add_Item_cleaner"))
        {
            UIHintController.Instance.Hint("ITEM_cleaner");
        }

        else if (Gamepoint.Checked("loc06_add_ItemScissors") && !Gamepoint.Checked("loc06_zm02_used_Item_clippers"))
        {
            UIHintController.Instance.HintInventory("Item_scissors", "USE_clippers");
        }
        else if (Gamepoint.Checked("loc06_zm02_used_Item_clippers") && !Gamepoint.Checked("loc06_zm02_add_Item_Note"))
        {
            UIHintController.Instance.Hint("ITEM_item_note");
        }
        else if (Gamepoint.Checked("loc06_zm02_add_Item_Note") && !Gamepoint.Checked("loc06_zm02_add_Item_BookKey"))
        {
            UIHintController.Instance.Hint("ITEM_book_key");
        }

        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
