/*
 * Runs an old boat zoom view. The wrench pickup fades its sprite out once. Using the full oar from
 * the cursor consumes it and sets a flag, with no sprite change here. Both actions are guarded by
 * their flags.
 */
using UnityEngine;

public class Loc_19_z1_old_boat : ZoomBase
{
	#region Methods
	public void ADD_zm1_item_wrench()
	{
		if (!GamepointManager.Instance.Checked("loc19_zm1_add_item_wrench")) {
			GamepointManager.Instance.Check ("loc19_zm1_add_item_wrench");
			this.FadeOut ("z1_wrench", 0.5f);
		}
	}

	public void Use_zm1_item_oar()
	{
		if (this.CursorItem ("Item_oar_full")) {
			if (!GamepointManager.Instance.Checked ("loc19_zm1_used_item_oar")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
				GamepointManager.Instance.Check ("loc19_zm1_used_item_oar");
			}
		}
	}
	#endregion

}
