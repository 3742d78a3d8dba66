/*
 * Runs a door zoom in two steps. First the door handle item is placed, then a click on the handle
 * plays its animation, sets a flag and makes Loc_03 available through pathfind. Hint reads the
 * same two flags to point at the open step.
 */
using System;
using UnityEngine;

public class Loc_02_z4_Door : ZoomBase
{
    [SerializeField]
    private Animator _animatorHandle;

    public void UseItemDoorHandle()
    {
        if (CursorItem("Item_door_handle"))
        {
            // The handle is consumed and the flag set only once; later drops of the item do
            // nothing.
            if (!Gamepoint.Checked("loc02_zm04_used_Item_door_handle"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc02_zm04_used_Item_door_handle");

                AudioManager.Instance.CreateSoundAudioSource("audio/use_door_handle", 0.8f);
            }
        }
        else
        {
            if (!Gamepoint.Checked("loc02_zm04_used_Item_door_handle"))
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm04_use_Item_door_handle");
            }
        }
    }

    public void ClickHandle()
    {
        FadeOut("doorHandle", 0.5f);
        _animatorHandle.Play("Loc_02_zm4_handle");

        Gamepoint.Check("loc02_zm04_Click_Handle");

        UIController.Instance.pathfind.MakeLocationAvaliable("Loc_03");

        AudioManager.Instance.CreateSoundAudioSource("audio/turn_door_handle", 0.8f);

        // Tutorial step 10 starts 1.5 s later, and only for profiles whose tutorial value is 1.
        if (ProfileManager.Instance.CurrentProfile.tutorial == 1)
        {
            AddTimer(1.5f, () =>
            {
                UIController.Instance.UITutorial.StartTutorialStep(10);
            });
        }
    }

    public void CloseDoor()
    {
        // Swaps the closed door art for the open one.
        FadeIn("doorOpen", 0.5f);
        FadeOut("doorClosed", 0.5f);
    }

    #region Hint
    protected override void Hint(object sender, EventArgs e)
    {
        if (!Gamepoint.Checked("loc02_zm04_used_Item_door_handle"))
        {
            UIHintController.Instance.HintInventory("Item_door_handle", "USE_door_handle");
        }
        else if (Gamepoint.Checked("loc02_zm04_used_Item_door_handle") && !Gamepoint.Checked("loc02_zm04_Click_Handle"))
        {
            UIHintController.Instance.Hint("Click_handle");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
    #endregion
}
