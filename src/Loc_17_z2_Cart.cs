/*
 * Runs a cart zoom view. Clicking the cover fades it in and locks input for the 0.5 s fade. The
 * green lamp and cleaner pickups set a flag and fade their sprite out. The wrench from the cursor
 * reveals the spray and main sprites. These methods set their flags without checking them first.
 */
using UnityEngine;

public class Loc_17_z2_Cart : ZoomBase {

	#region Fields


	#endregion


	#region INITIALIZATION

	# endregion


	#region GAME METHODS

	# endregion


	#region PUBLIC METHODS
	public void ClickCover()
	{
		UIController.Instance.controlEnabled = false;
		this.FadeIn ("z2_cover", 0.5f);
		this.Gamepoint.Check ("loc17_zm02_clicked_CartCover");
		this.AddTimer (0.5f, () => {
			UIController.Instance.controlEnabled = true;
		});
	}

	public void AddItemGreenLamp()
	{
		this.Gamepoint.Check ("loc17_zm02_add_item_green_lamp");
		this.FadeOut ("z2_bulb", 0.5f);
	} 

	public void UsedItemWrench()
	{
		if(this.CursorItem("Item_wrench")){
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			this.Gamepoint.Check("loc17_zm02_used_Item_wrench");
			FadeIn ("z2_spray", 0.5f);
			FadeIn ("z2_main", 0.5f);
		}else if (!this.Gamepoint.Checked("loc17_zm02_used_Item_wrench")){
			UIController.Instance.UIBBTController.ShowBBT("id_loc17_zm02_used_Item_wrench");
		}
	}

	public void AddItemCleaner()
	{
		this.Gamepoint.Check ("loc17_zm02_add_item_cleaner");
		this.FadeOut ("z2_spray", 0.5f);
	}
	#endregion

}
