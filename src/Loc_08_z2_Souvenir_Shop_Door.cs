/*
 * Handles a zoomed-in shop door view. Using the souvenir key from the cursor records a game point,
 * fades the closed door out and the key images in, plays the door animation, turns on particles in
 * the Loc_08 scene, destroys the held key and plays a sound. The nailfile gets hint text instead.
 * Hint points to the key only between picking it up and using it.
 */
using System;
using UnityEngine;

public class Loc_08_z2_Souvenir_Shop_Door : ZoomBase
{
    [SerializeField]
    private Animator _animatorDoors;

    public void UsedSouvenirKey()
    {
        if (CursorItem("Item_souvenirKey"))
        {
            Gamepoint.Check("loc08_zm02_used_Item_souvenirKey");
            FadeOut("door2_close", 0.5f);
            FadeIn("z2_key2", 0.5f);
            FadeIn("z2_key1", 0.5f);
            _animatorDoors.enabled = true;
            _animatorDoors.Play("Loc_08_zm_2_Key");
            LocationBase.Instance.CurrentScene.GetComponent<Loc_08>().SwitchHoParticlesActive(true);
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            AudioManager.Instance.CreateSoundAudioSource("audio/use_souvenir_key", 0.8f, false);
        }
        else if (!Gamepoint.Checked("loc08_zm02_used_Item_souvenirKey"))
        {
            // This text appears only while the key is still unused, so clicks without the key
            // after the door is open show nothing.
            UIController.Instance.UIBBTController.ShowBBT("id_loc08_zm02_use_Item_souvenirKey");
        }
    }

    public void AvtoClose()
    {
        UIController.Instance.UiZoomController.ButtonCloseZoom();
    }

    public void BbtNailfile()
    {
        if (CursorItem("Item_nailfile"))
        {
            // The nailfile is dropped from the cursor rather than destroyed, then the hint text is
            // shown.
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop(null);
            UIController.Instance.UIBBTController.ShowBBT("id_loc08_zm02_use_Item_wrongTheNailfile");
        }
    }

    protected override void Hint(object sender, EventArgs e)
    {
        if (Gamepoint.Checked("loc07_zm03_add_item_SouvenirKey") && !Gamepoint.Checked("loc08_zm02_used_Item_souvenirKey"))
        {
            UIHintController.Instance.HintInventory("Item_souvenirKey", "USE_item_SouvenirKey");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
