/*
 * Runs a parking gate zoom view. Three gate shards can be used from the cursor in any order; each
 * shows its key sprite, sets its own flag and calls DoorOpen. Without the matching shard, a
 * message appears while that shard's flag is unset. DoorOpen waits for all three flags, then opens
 * the door in two timed stages and closes the zoom.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization;

public class Loc_17_z3_ParkingGate : ZoomBase {

	#region Fields


	#endregion


	#region INITIALIZATION

	# endregion


	#region GAME METHODS

	# endregion


	#region PUBLIC METHODS



	public void UsedGateShard1()
	{
		if (CursorItem ("Item_gate_shard_1")) {
			FadeIn ("z3_key1", 0.5f);
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			// The flag is set before DoorOpen, so the shard just placed counts toward the
			// three-flag test.
			this.Gamepoint.Check ("loc17_zm03_used_Item_gateShard1");
			DoorOpen ();
			AddTimer (0.5f, () => {
				UIController.Instance.controlEnabled = true;
			});
		} else if (!this.Gamepoint.Checked ("loc17_zm03_used_Item_gateShard1")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc17_zm03_used_Item_gateShard1");
		}
		
	}
	public void UsedGateShard2()
	{
		
		if (CursorItem ("Item_gate_shard_2")) {
			FadeIn ("z3_key2", 0.5f);
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			this.Gamepoint.Check ("loc17_zm03_used_Item_gateShard2");
			DoorOpen ();
			UIController.Instance.controlEnabled = false;
			AddTimer (0.5f, () => {
				UIController.Instance.controlEnabled = true;
			});
		} else if (!this.Gamepoint.Checked ("loc17_zm03_used_Item_gateShard2")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc17_zm03_used_Item_gateShard2");
		}
		
	}
	public void UsedGateShard3()
	{

		if (CursorItem ("Item_gate_shard_3")) {
			FadeIn ("z3_key3", 0.5f);
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			this.Gamepoint.Check ("loc17_zm03_used_Item_gateShard3");
			DoorOpen ();
			UIController.Instance.controlEnabled = false;
			AddTimer (0.5f, () => {
				UIController.Instance.controlEnabled = true;
			});
		} else if (!this.Gamepoint.Checked ("loc17_zm03_used_Item_gateShard3")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc17_zm03_used_Item_gateShard3");
		}
		
	}
	public void DoorOpen()
	{
		// Example: shards used in the order 2, 3, 1. The first two calls fail this test, and the
		// third, with all three flags set, starts the opening after 1 s.
		if (this.Gamepoint.Checked ("loc17_zm03_used_Item_gateShard1") && this.Gamepoint.Checked ("loc17_zm03_used_Item_gateShard2") && this.Gamepoint.Checked ("loc17_zm03_used_Item_gateShard3")) {
			
			AddTimer (1F, () => {
				FadeOut ("z3_door_closed", 0.5f);
				FadeOut ("z3_key1_shadow", 0.5f);
				FadeOut ("z3_key2_shadow", 0.5f);
				FadeOut ("z3_key3_shadow", 0.5f);
				FadeIn ("z3_door_opened_1", 0.5f);
				FadeIn ("z3_door_opened_2", 0.5f);
				// Half a second after the door sprites start fading, the gate-opened flag is set
				// and the zoom is closed.
				AddTimer (0.5f, () => {
					this.Gamepoint.Check ("loc17_ParkingGate_opened");
					UIController.Instance.UiZoomController.ButtonCloseZoom ();
				});
			});
		} 
	}
	#endregion

}
