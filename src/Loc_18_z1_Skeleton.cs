/*
 * Runs a skeleton zoom view. AddItemMounting sets the crowbar flag, and the fire bucket and lamp
 * pickups only set their flags. Using the eye or the fire bucket handle from the cursor consumes
 * the item and sets a flag; the handle also fades in its sprite. None of these methods checks its
 * flag first.
 */
using UnityEngine;

public class Loc_18_z1_Skeleton : ZoomBase {

	#region Fields


	#endregion


	#region INITIALIZATION

	# endregion


	#region GAME METHODS

	# endregion


	#region PUBLIC METHODS
	public void AddItemMounting()
	{
		this.Gamepoint.Check ("loc18_zm01_add_item_crowbar");
	}

	public void UseItemEye()
	{
		if(this.CursorItem("Item_eye")){
			this.Gamepoint.Check ("loc18_zm01_used_item_eye");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		}
	}
	public void UseItemFireBucketHandle()
	{
		if(this.CursorItem("Item_fire_bucket_handle")){
			FadeIn ("z1_fire_bucket_handle", 0.5f);
			this.Gamepoint.Check ("loc18_zm01_used_fire_bucket_handle");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		}
	}
	public void AddItemFireBucket()
	{
		this.Gamepoint.Check ("loc18_zm01_add_item_fire_bucket");
	}
	public void AddItemLamp()
	{
		this.Gamepoint.Check ("loc18_zm01_add_item_lamp");
	}

	#endregion

}
