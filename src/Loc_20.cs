/*
 * On scene start, hands out each hidden-object reward once: after HO_01 or HO_02 is won, it opens
 * the item dialog for that reward and sets a companion flag so later loads skip it. The two checks
 * are independent, so both can fire in one load.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loc_20 : LocationBase
{
    private void Start()
    {
        base.Start();
        //  Если был пройден HO_01
        if (Gamepoint.Checked("loc20_HO_01_WIN") && !Gamepoint.Checked("loc20_HO_01_WIN_Add_Item_fuse_part"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_fuse_part", null);
            Gamepoint.Check("loc20_HO_01_WIN_Add_Item_fuse_part");
        }
        //  Если был пройден HO_02
        if (Gamepoint.Checked("loc20_HO_02_WIN") && !Gamepoint.Checked("loc20_HO_02_WIN_Add_Item_crane_grabber"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_crane_grabber", null);
            Gamepoint.Check("loc20_HO_02_WIN_Add_Item_crane_grabber");
        }


    }

}
