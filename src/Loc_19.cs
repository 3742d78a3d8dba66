/*
 * Handles actions at the location level. Using the fire bucket from the cursor reveals a water
 * bucket and a fishing line, and each of those can then be picked up. All three steps check their
 * gamepoint flag before acting and then set it, so a repeated click does nothing.
 */
using UnityEngine;

public class Loc_19 : LocationBase {
	public void Use_fire_bucket()
	{
		if (this.CursorItem ("Item_fire_bucket")) {
			if (!GamepointManager.Instance.Checked ("loc19_used_item_fire_bucket")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
				this.FadeIn ("water_bucket", 0.5f);
				this.FadeIn ("fishing_line", 0.5f);
				GamepointManager.Instance.Check ("loc19_used_item_fire_bucket");
			}
		}
	}

	public void ADD_water_bucket()
	{
		if (!GamepointManager.Instance.Checked("loc19_add_item_water_bucket")) {
			GamepointManager.Instance.Check ("loc19_add_item_water_bucket");
			this.FadeOut ("water_bucket", 0.5f);
		}
	}

	public void ADD_fishing_line()
	{
		if (!GamepointManager.Instance.Checked("loc19_add_item_fishing_line")) {
			GamepointManager.Instance.Check ("loc19_add_item_fishing_line");
			this.FadeOut ("fishing_line", 0.5f);
		}
	}
	}
