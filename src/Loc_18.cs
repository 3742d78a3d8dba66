/*
 * Extends the base hint for this location. While Loc_18 is loaded with no zoom open, it requests
 * hint zn_02 until the Loc_17 green lamp flag is set.
 */
using UnityEngine;

public class Loc_18 : LocationBase {
		
	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint (sender, e);
		if (Application.loadedLevelName == "Loc_18" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null ) {
			if (!this.Gamepoint.Checked ("loc17_zm02_add_item_green_lamp")) {
				UIHintController.Instance.Hint ("zn_02");
			}
		}
	}

}
