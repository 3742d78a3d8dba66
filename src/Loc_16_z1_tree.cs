/*
 * Runs one zoom view's item puzzle. The player picks up a spring, a resin-filled spoon and a full
 * jerrycan, and applies the spoon, hose and jerrycan from the cursor. Each action is guarded by a
 * named gamepoint flag in GamepointManager, so it does nothing once its flag is set. Scene objects
 * are shown or hidden with half-second fades. The jerrycan turns full only after both the hose and
 * jerrycan flags exist, and the gas pickup flag then stops that swap.
 */
using UnityEngine;

public class Loc_16_z1_tree : ZoomBase
{
	#region Methods

	public void ADD_Item_spring()
	{
		// The flag is set before the fade, so the pickup happens once and later calls skip it.
		if (!GamepointManager.Instance.Checked("loc16_zm01_add_item_spring")) {
			GamepointManager.Instance.Check ("loc16_zm01_add_item_spring");
			this.FadeOut ("z1_spring", 0.5f);
		}

	}
		
	public void ADD_Item_resin()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm01_add_item_resin")) {
			GamepointManager.Instance.Check ("loc16_zm01_add_item_resin");
			this.FadeOut ("z1_spoon_with_resin", 0.5f);
		}
	}

	public void Use_item_spoon()
	{
		if (this.CursorItem ("Item_spoon"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm01_used_item_spoon")) {
				// The spoon leaves the inventory at once, but its flag is set 1.5 s later, when
				// the resin sprite replaces the empty spoon.
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.FadeIn ("z1_spoon_without_resin", 0.5f);
				this.AddTimer(1.5f,()=>{
					this.FadeIn ("z1_spoon_with_resin", 0.5f);
					this.FadeOut ("z1_spoon_without_resin", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm01_used_item_spoon");
				});
			}
		}
	}

	public void Use_item_hose_and_jerrycan()
	{
		// The hose and jerrycan branches are independent, so the two items can be applied in
		// either order. Each call acts on whichever item the cursor holds.
		if (this.CursorItem ("Item_hose"))
		{
			if (!GamepointManager.Instance.Checked("loc16_zm01_used_item_hose")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.FadeIn ("z1_hose", 0.5f);
				GamepointManager.Instance.Check ("loc16_zm01_used_item_hose");
			}
		}

		if (this.CursorItem ("Item_jerrycan"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm01_used_item_jerrycan")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.FadeIn ("z1_jerrycan_empty", 0.5f);
				GamepointManager.Instance.Check ("loc16_zm01_used_item_jerrycan");
			}
		}

		// Runs on any call once both flags are set and the gas is not yet taken, so the
		// full-jerrycan swap can be scheduled again on later clicks until then.
		if (GamepointManager.Instance.Checked("loc16_zm01_used_item_hose") && GamepointManager.Instance.Checked("loc16_zm01_used_item_jerrycan") && !GamepointManager.Instance.Checked("loc16_zm01_add_item_gas")) {
			this.AddTimer (1.5f, () => {
				this.FadeIn ("z1_jerrycan_full", 0.5f);
				this.FadeOut ("z1_jerrycan_empty", 0.5f);
				this.FadeOut ("z1_hose", 0.5f);
			});
		}
	}

	public void ADD_Item_gas()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm01_add_item_gas")) {
			GamepointManager.Instance.Check ("loc16_zm01_add_item_gas");
			this.FadeOut ("z1_jerrycan_full", 0.5f);
		}
	}



	#endregion

}
