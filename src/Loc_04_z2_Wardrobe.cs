/*
 * Opens the wardrobe in location 4 with the book key, which makes location 5 reachable and then
 * closes the zoom.
 */
using UnityEngine;
using System;

public class Loc_04_z2_Wardrobe : ZoomBase
{
    public void UseBook()
    {
        if (CursorItem("Item_book_key"))
        {
            FadeIn("z2_book", 0.5f);
            FadeOut("door_closed", 0.5f);
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc04_zm02_used_Item_BookKey");
            // The open wardrobe fades in after the closed door has faded out over 0.5 s, and the
            // zoom closes 1 s after the click.
            AddTimer(0.5f, () => { FadeIn("z2_open", 0.5f); });
            UIController.Instance.pathfind.MakeLocationAvaliable("Loc_05");
			AudioManager.Instance.CreateSoundAudioSource("audio/use_book_key", 0.8f, false);
            AddTimer(1f, () => { UIController.Instance.UiZoomController.ButtonCloseZoom(); });
        }
        else if (!Gamepoint.Checked("loc04_zm02_used_Item_BookKey"))
        {
            // After the book key is used, clicks here show nothing.
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_zm02_use_Item_BookKey");
        }
    }
    protected override void Hint(object sender, EventArgs e)
    {
        if (Gamepoint.Checked("loc06_zm02_add_Item_BookKey") && !Gamepoint.Checked("loc04_zm02_used_Item_BookKey"))
        {
            UIHintController.Instance.HintInventory("Item_book_key", "USE_book");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
