/*
 * Runs a fireplace zoom view. A water bucket puts out the fire and reveals statuette pieces, an
 * old torch becomes a lit torch, and a statuette reveals a gate shard and a button; each revealed
 * object has a pickup method. Each use consumes the cursor item at once, and after a timer it
 * swaps sprites and sets its gamepoint flag. Pickups set their flag and fade the object out, and
 * flags guard every action against repeats.
 */
using UnityEngine;

public class Loc_16_z3_fireplace : ZoomBase
{
	#region Methods
	public void Use_item_water_bucket_and_old_torch()
	{
		// One method serves both the bucket and the torch. The item on the cursor decides which of
		// the independent branches runs.
		if (this.CursorItem ("Item_water_bucket"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm03_used_item_water_bucket")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.FadeIn ("z3_water_bucket", 0.5f);
				// The 1.5 s delay keeps the bucket sprite on screen before the lit fire is swapped
				// for the unlit one and the bucket is hidden.
				this.AddTimer(1.5f,()=>{
					this.FadeIn ("z3_fireplace_with_no_fire", 0.5f);
					this.FadeIn ("z3_statuette_pieces_part1", 0.5f);
					this.FadeOut ("z3_fireplace_with_fire", 0.5f);
					this.FadeOut ("z3_water_bucket", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm03_used_item_water_bucket");
				});
			}
		}

		if (this.CursorItem ("Item_old_torch"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm03_used_item_old_torch")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.FadeIn ("z3_old_torch", 0.5f);
				this.AddTimer(1.5f,()=>{
					this.FadeIn ("z3_lit_torch", 0.5f);
					this.FadeOut ("z3_old_torch", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm03_used_item_old_torch");
				});
			}
		}
	}

	public void ADD_Item_statuette_pieces()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm03_add_item_statuette_pieces")) {
			GamepointManager.Instance.Check ("loc16_zm03_add_item_statuette_pieces");
			this.FadeOut ("z3_statuette_pieces_part1", 0.5f);
		}
	}

	public void Use_item_statuette()
	{
		if (this.CursorItem ("Item_statuette"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm03_used_item_statuette")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				// No intermediate sprite is shown here. After 1 s the shard and button appear,
				// ready for ADD_Item_gate_shard_2 and ADD_Item_button to collect.
				this.AddTimer(1f,()=>{
					this.FadeIn ("z3_gate_shard_2", 0.5f);
					this.FadeIn ("z3_button", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm03_used_item_statuette");
				});
			}
		}
	}

	public void ADD_Item_button()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm03_add_item_button")) {
			GamepointManager.Instance.Check ("loc16_zm03_add_item_button");
			this.FadeOut ("z3_button", 0.5f);
		}
	}

	public void ADD_Item_gate_shard_2()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm03_add_item_gate_shard_2")) {
			GamepointManager.Instance.Check ("loc16_zm03_add_item_gate_shard_2");
			this.FadeOut ("z3_gate_shard_2", 0.5f);
		}
	}

	public void ADD_Item_lit_torch()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm03_add_item_lit_torch")) {
			GamepointManager.Instance.Check ("loc16_zm03_add_item_lit_torch");
			this.FadeOut ("z3_lit_torch", 0.5f);
		}
	}

	#endregion

}
