/*
 * Vine zoom. Burns the fence with the lit torch, attaches the bucket handle and records two
 * pickups.
 */
using UnityEngine;

public class Loc_15_z1_school_vine : ZoomBase
{
    public void UseItemTorch()
    {
        if (CursorItem("Item_lit_torch"))
        {
            // The point and the torch are recorded and consumed at once, but the visuals change
            // 2.5 s later and the zoom closes 1.6 s after that, 4.1 s after use.
            AddTimer(2.5f, () => {
                FadeOut("fence1", 0.5f);
                FadeIn("fence2", 0.5f);
                FadeOut("z1_main", 0.5f);
                FadeOut("z1_onFire", 0.5f);
                AddTimer(1.6f, () => {
                    UIController.Instance.UiZoomController.ButtonCloseZoom();
                });
            });

            Gamepoint.Check("loc15_zm01_used_item_torch");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void UseItemFireBucketHandle()
    {
        if (CursorItem("Item_fire_bucket_handle"))
        {
            FadeIn("z1_fire_bucket_handle", 0.5f);
            Gamepoint.Check("loc15_zm01_used_fire_bucket_handle");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
    }

    public void AddItemFireBucket()
    {
        // Only records the point; no sprite is faded here.
        Gamepoint.Check("loc15_zm01_add_item_fire_bucket");
    }

    public void AddItemLamp()
    {
        Gamepoint.Check("loc15_zm01_add_item_lamp");
    }
}
