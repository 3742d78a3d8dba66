/*
 * Extends the base hint for this location. When level Loc_17 is loaded and no zoom is open, it
 * requests hint zn_02 until the green lamp pickup flag is set. Start only calls the base Start.
 */
using UnityEngine;

public class Loc_17 : LocationBase {
	private void Start()
	{
		base.Start ();
	}
		
	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint (sender, e);
		if (Application.loadedLevelName == "Loc_17" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null ) {
			if (!this.Gamepoint.Checked ("loc17_zm02_add_item_green_lamp")) {
				UIHintController.Instance.Hint ("zn_02");
			} else {
				if (!this.Gamepoint.Checked ("loc01_zm02_add_item_veil")) {
				}
			}
		}
	}

}
