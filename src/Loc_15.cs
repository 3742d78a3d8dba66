/*
 * Location logic. On load, gives the photo part and the cart handle once after their hidden-object
 * wins. The razor consumes itself and clicks _ropeForDrop 0.2 s later, and AddItemRope runs only
 * once. The car animation plays once the car zoom lever has been pulled, and Hint adds a zone
 * hint.
 */
using System;
using UnityEngine;

public class Loc_15 : LocationBase
{
    [SerializeField]
    private ItemBase _ropeForDrop;

    private void Start()
    {
        base.Start();
        if (Gamepoint.Checked("loc15_HO_01_WIN") && !Gamepoint.Checked("loc15_HO_01_WIN_Add_Item_Photo_Part_1"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_photo_parts");
            Gamepoint.Check("loc15_HO_01_WIN_Add_Item_Photo_Part_1");
        }
        if (Gamepoint.Checked("loc15_HO_02_WIN") && !Gamepoint.Checked("loc15_HO_2_WIN_Add_Item_Cart_Handle"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_cart_handle");
            Gamepoint.Check("loc15_HO_2_WIN_Add_Item_Cart_Handle");
        }
    }

    public void UseItemRazor()
    {
        // The point is set before the timer, so a second razor use is refused at once.
        if (CursorItem("Item_razor") && !GamepointManager.Instance.Checked("loc15_use_item_razor"))
        {
            GamepointManager.Instance.Check("loc15_use_item_razor");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            AddTimer(0.2f, () => {
                _ropeForDrop.OnLeftPointerClick();
            });
        }
    }

    public void AddItemRope()
    {
        if (!GamepointManager.Instance.Checked("loc15_add_item_rope"))
        {
            GamepointManager.Instance.Check("loc15_add_item_rope");
            FadeOut("rope", 0.5f);
        }
    }

    public void HideCar()
    {
        if (GamepointManager.Instance.Checked("loc15_zm03_click_lever"))
        {
            // Needs an Animation component on this object that has a clip named Loc_15_anim_car.
            GetComponent<Animation>().Play("Loc_15_anim_car");
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        base.Hint(sender, e);
        // After the base hint, also points at zn_02 while this scene is loaded, no zoom is open
        // and the loc17 green lamp has not been taken.
        if (Application.loadedLevelName == "Loc_15" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null && !Gamepoint.Checked("loc17_zm02_add_item_green_lamp"))
        {
            UIHintController.Instance.Hint("zn_02");
        }
    }
}
