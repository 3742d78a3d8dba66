/*
 * Runs a zoom view where the golf club from the cursor plays the ladder-down animation, consumes
 * the club and sets a flag. Input stays locked for five seconds, until stairs1 is swapped for
 * stairs2 and the zoom closes. Clicking without the club shows a message, but only while that flag
 * is unset.
 */
using UnityEngine;

public class Loc_17_z1_Ladder : ZoomBase {

	#region Fields


	#endregion


	#region INITIALIZATION

	# endregion


	#region GAME METHODS

	# endregion


	#region PUBLIC METHODS
	[SerializeField]
	private Animator anim;
	public void UseGolfClub()
	{
		if (this.CursorItem("Item_golf_club")) {
			// The serialized animator is enabled before Play, so the clip runs even if the
			// component starts switched off.
			this.anim.enabled = true;
			this.anim.Play ("Loc_17_z1_ladder_down");
			this.Gamepoint.Check ("loc17_zm01_used_Item_golfClub");
			UIController.Instance.controlEnabled = false;
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			this.AddTimer (5F, () => {
				this.FadeOut ("stairs1", 0.5f);
				this.FadeIn ("stairs2", 0.5f);
				UIController.Instance.controlEnabled = true;
				UIController.Instance.UiZoomController.ButtonCloseZoom ();
			});
		} else {
			if (!this.Gamepoint.Checked ("loc17_zm01_used_Item_golfClub")) {
				UIController.Instance.UIBBTController.ShowBBT ("id_loc17_zm01_used_Item_golfClub");
			}
		}
	}

	#endregion

}
