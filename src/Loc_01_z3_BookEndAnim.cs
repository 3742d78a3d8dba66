/*
 * Ends the book animation by restoring control and showing a line, only once both zoom-3 flags are
 * set.
 */
using UnityEngine;

public class Loc_01_z3_BookEndAnim : ZoomBase
{


    public void EndAnim()
    {
        // The single & still evaluates both Checked calls.
        if (Gamepoint.Checked("loc01_zm03_used_item_tiara") & Gamepoint.Checked("loc01_zm03_used_item_veil"))
        {
            UIController.Instance.controlEnabled = true;
            UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_End_Anim_Book");
        }
    }
}
