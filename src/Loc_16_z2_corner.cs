/*
 * Runs a zoom view where photo parts from the cursor reveal a gate shard, and a battery turns the
 * empty flashlight sprite into a usable one. It also handles pickups of the shard, flashlight, eye
 * and lamp. Every action first checks its own gamepoint flag and then sets it, so each runs at
 * most once. The two use actions set their flags after a 0.5 s timer, once the first fade has
 * ended.
 */
using UnityEngine;

public class Loc_16_z2_corner : ZoomBase
{
	#region Methods

	public void Use_item_photo_parts()
	{
		if (this.CursorItem ("Item_photo_parts"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm02_used_item_photo_part")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				// The photo slots are hidden first and the shard fades in after 0.5 s, so the two
				// fades play one after the other. ADD_Item_gate_shard_1 later hides the same
				// z2_gate_shard_1 object.
				this.FadeOut ("z2_photos_places", 0.5f);
				this.AddTimer(0.5f,()=>{
					this.FadeIn ("z2_gate_shard_1", 0.5f);
					this.FadeIn ("clean", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm02_used_item_photo_part");
				});
			}
		}
	}

	public void ADD_Item_gate_shard_1()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm02_add_item_gate_shard_1")) {
			GamepointManager.Instance.Check ("loc16_zm02_add_item_gate_shard_1");
			this.FadeOut ("z2_gate_shard_1", 0.5f);
		}
	}

	public void Use_item_battery()
	{
		if (this.CursorItem ("Item_battery"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm02_used_item_battery")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.FadeOut ("z2_flashlight_empty", 0.5f);
				this.AddTimer(0.5f,()=>{
					// This is the z2_flashlight object that ADD_Item_flashlight fades out on
					// pickup.
					this.FadeIn ("z2_flashlight", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm02_used_item_battery");
				});
			}
		}
	}

	public void ADD_Item_flashlight()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm02_add_item_flashlight")) {
			GamepointManager.Instance.Check ("loc16_zm02_add_item_flashlight");
			this.FadeOut ("z2_flashlight", 0.5f);
		}
	}

	public void ADD_Item_eye()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm02_add_item_eye")) {
			GamepointManager.Instance.Check ("loc16_zm02_add_item_eye");
			this.FadeOut ("z2_eye", 0.5f);
		}
	}

	public void ADD_Item_lamp()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm02_add_item_lamp")) {
			GamepointManager.Instance.Check ("loc16_zm02_add_item_lamp");
			this.FadeOut ("z2_lamp", 0.5f);
		}
	}

	#endregion

}
