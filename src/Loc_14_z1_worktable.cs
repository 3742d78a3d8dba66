/*
 * Worktable zoom with two plain pickups and a resin step that hands over the old torch through a
 * scripted click on _oldTorchForDrop.
 */
using UnityEngine;

public class Loc_14_z1_worktable : ZoomBase
{
    public ItemBase _oldTorchForDrop;

    public void ADD_Item_coin50()
    {
        FadeOut("z1_add_item_coin50", 0.5f);
        Gamepoint.Check("loc14_zm01_add_item_coin50");
    }

    public void ADD_Item_fire_bucket_handle()
    {
        FadeOut("z1_add_item_fire_bucket_handle", 0.5f);
        Gamepoint.Check("loc14_zm01_add_item_fire_bucket_handle");
    }

    public void Use_item_resin()
    {
        // The point is set inside the first timer, so it blocks reuse from 1 s after use. The
        // resin sprite shows for 1 s and then fades, and 1.5 s later, 2.5 s after use, the torch
        // is clicked.
        if (CursorItem("Item_resin") && !GamepointManager.Instance.Checked("loc14_zm01_used_item_resin"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            FadeIn("z1_use_item_resin_in_spoon", 0.5f);
            AddTimer(1.0f, () => {
                FadeOut("z1_use_item_resin_in_spoon", 0.5f);
                AddTimer(1.5f, () => {
                    _oldTorchForDrop.OnLeftPointerClick();
                });
                GamepointManager.Instance.Check("loc14_zm01_used_item_resin");
            });
        }
    }

    public void ADD_Item_Old_torch()
    {
        // The guard lets the torch pickup run once, whether the scripted click or the player
        // triggers it.
        if (!GamepointManager.Instance.Checked("loc14_zm01_add_item_old_torch"))
        {
            GamepointManager.Instance.Check("loc14_zm01_add_item_old_torch");
            FadeOut("z1_add_item_old_torch", 0.5f);
        }
    }
}
