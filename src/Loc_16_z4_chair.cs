/*
 * Lets a photo from the cursor reveal a third gate shard after one second, and lets the player
 * pick that shard up. Each step is guarded by a gamepoint flag, and these flags share the
 * loc16_zm03 prefix with the fireplace view.
 */
using UnityEngine;

public class Loc_16_z4_chair : ZoomBase
{
	#region Methods
	public void Use_item_photo3()
	{
		if (this.CursorItem ("Item_photo3"))
		{					
			if (!GamepointManager.Instance.Checked("loc16_zm03_used_item_photo3")) {
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				this.AddTimer(1f,()=>{
					this.FadeIn ("z4_gate_shard_3", 0.5f);
					GamepointManager.Instance.Check ("loc16_zm03_used_item_photo3");
				});
			}
		}
	}

	public void ADD_Item_gate_shard_3()
	{
		if (!GamepointManager.Instance.Checked("loc16_zm03_add_item_gate_shard_3")) {
			GamepointManager.Instance.Check ("loc16_zm03_add_item_gate_shard_3");
			this.FadeOut ("z4_gate_shard_3", 0.5f);
		}
	}
	#endregion

}
