/*
 * Places crystals into the central mirror. Each use handler consumes the held item, records
 * progress points and calls Check, which decides whether to start the Queen's appearance or
 * activate the portal. One use of crystal 2 fills slots 2, 3 and 4 at once. Hint points to
 * whichever collected crystal has not yet been placed.
 */
using System;
using UnityEngine;

public class Loc_11_z2_central_mirror : ZoomBase
{
    [SerializeField]
    private GameObject _particle;

    public void UseCristal()
    {
        if (CursorItem("Item_cristal_1"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc11_zm02_used_Item_cristal_1");
            AudioManager.Instance.CreateSoundAudioSource("audio/loc_11_use_stone", 0.8f, false);
            Check();
        }
        else if (!Gamepoint.Checked("loc11_zm02_used_Item_cristal_1"))
        {
            // Shown only while this crystal is still unplaced, so clicking a filled slot with a
            // different item or an empty hand does nothing.
            UIController.Instance.UIBBTController.ShowBBT("id_loc11_zm02_use_Item_cristal");
        }
    }

    public void UseCristal_2()
    {
        if (CursorItem("Item_cristal_2"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            // One item sets three points, so all four points in Check's portal condition are met
            // after just two uses.
            Gamepoint.Check("loc11_zm02_used_Item_cristal_3");
            Gamepoint.Check("loc11_zm02_used_Item_cristal_4");
            Gamepoint.Check("loc11_zm02_used_Item_cristal_2");
            UIController.Instance.UIBBTController.ShowBBT("id_loc11_zm02_used_Item_cristal_2_4");
            Check();
        }
        else if (!Gamepoint.Checked("loc11_zm02_used_Item_cristal_2") || !Gamepoint.Checked("loc11_zm02_used_Item_cristal_3") || !Gamepoint.Checked("loc11_zm02_used_Item_cristal_4"))
        {
            // Shown while any of the three slots that crystal 2 fills is still unset.
            UIController.Instance.UIBBTController.ShowBBT("id_loc11_zm02_use_Item_cristal");
        }
    }

    public void BBTCristal_1()
    {
    }

    public void Check()
    {
        // The branches are exclusive, and the first one wins. Placing crystal 1 before the Queen
        // dialog has started only schedules her appearance. The portal branch needs all four
        // points and runs on a Check that finds the dialog already started.
        if (Gamepoint.Checked("loc11_zm02_used_Item_cristal_1") && !Gamepoint.Checked("loc11_dialog_Queen_start"))
        {
            // After 0.5 s the Queen and her hand fade in, the start point is set and the zoom
            // closes.
            AddTimer(0.5f, () =>
            {
                Gamepoint.Check("loc11_dialog_Queen_start");
                FadeIn("Queen_of_Reflections", 0.5f);
                FadeIn("queen_hand_02", 0.5f);
                UIController.Instance.UiZoomController.ButtonCloseZoom();
            });
        }
        else if (Gamepoint.Checked("loc11_zm02_used_Item_cristal_1") && Gamepoint.Checked("loc11_zm02_used_Item_cristal_2") && Gamepoint.Checked("loc11_zm02_used_Item_cristal_3") && Gamepoint.Checked("loc11_zm02_used_Item_cristal_4"))
        {
            FadeIn("z2_cristal_ligth", 0.5f);
            // The portal effect lives on the Loc_11 component of the current scene, not on this
            // zoom.
            LocationBase.Instance.CurrentScene.GetComponent<Loc_11>()._PortallEffect.SetActive(true);
            // Control stays off for the 4.5 s of the portal sequence. The timer turns it back on,
            // hides _particle and closes the zoom.
            UIController.Instance.controlEnabled = false;
            AudioManager.Instance.CreateSoundAudioSource("audio/loc_11_portal_activate", 0.8f, false);
            AddTimer(4.5f, () =>
            {
                UIController.Instance.controlEnabled = true;
                UIController.Instance.UIBBTController.ShowBBT("id_loc11_zm02_used_Item_cristals");
                _particle.SetActive(false);
                UIController.Instance.UiZoomController.ButtonCloseZoom();
            });
        }
    }


    protected override void Hint(object sender, EventArgs e)
    {
        // Hint priority: crystal 1 if it was collected in loc02 but not placed, then crystal 2 if
        // it was won in the loc10 café but not placed; otherwise the player is told to close the
        // zoom.
        if (Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1") && !Gamepoint.Checked("loc11_zm02_used_Item_cristal_1"))
        {
            UIHintController.Instance.HintInventory("Item_cristal_1", "USE_cristal_1");
        }
        else if (Gamepoint.Checked("loc10_MG_Cafe_add_Item_cristal_2") && !Gamepoint.Checked("loc11_zm02_used_Item_cristal_2"))
        {
            UIHintController.Instance.HintInventory("Item_cristal_2", "USE_cristal_3_2");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
