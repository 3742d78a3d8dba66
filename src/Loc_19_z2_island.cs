/*
 * Runs an island zoom view. The player picks up a battery, uses a flashlight from the cursor to
 * swap the flashlight sprite for a photo, then picks up the photo. Each step checks and sets its
 * own gamepoint flag, so it runs at most once. The flashlight flag is set at once, not after a
 * timer.
 */
using UnityEngine;

public class Loc_19_z2_island : ZoomBase
{
	#region Methods

	public void ADD_zm2_item_battery()
	{
		if (!GamepointManager.Instance.Checked("loc19_zm2_add_item_battery")) {
			GamepointManager.Instance.Check ("loc19_zm2_add_item_battery");
			this.FadeOut ("z2_add_battery", 0.5f);
		}
	}

	public void Use_zm2_item_flashlight()
	{
		if (this.CursorItem ("Item_flashlight")) {
			if (!GamepointManager.Instance.Checked ("loc19_zm2_used_item_flashlight")) {
				FadeIn ("z2_add_photo", 0.5f);
				FadeOut ("z2_use_flashlight", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
				GamepointManager.Instance.Check ("loc19_zm2_used_item_flashlight");
			}
		}
	}

	public void ADD_zm2_item_photo()
	{
		if (!GamepointManager.Instance.Checked("loc19_zm2_add_item_photo")) {
			GamepointManager.Instance.Check ("loc19_zm2_add_item_photo");
			this.FadeOut ("z2_add_photo", 0.5f);
		}
	}
	#endregion

}
