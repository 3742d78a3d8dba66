/*
 * Handles the drawer close-up: picking up the tiara, using the unicorn head item to make the album
 * fall, and this zoom's hint. Progress is stored in Gamepoint flags that Loc_01's scene hint also
 * reads. Picking up the tiara also ends the tutorial step currently shown.
 */
using System;
using UnityEngine;

public class Loc_01_z1_Drawer : ZoomBase
{
    [SerializeField]
    Animator _animationAlb;

    public void AddItemTiara()
    {
        // The guard makes repeated clicks set the flag and end a tutorial step only once.
        if (!Gamepoint.Checked("loc01_zm01_add_item_tiara"))
        {
            Gamepoint.Check("loc01_zm01_add_item_tiara");
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
        }
    }

    public void UseUnicornHead()
    {
        if (CursorItem("Item_unicorn_head"))
        {
            // The flag is set before the held item is destroyed. The scene and zoom hints test
            // this flag to move on.
            Gamepoint.Check("loc01_zm01_used_item_unicorn_head");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            // The album animation starts after 0.1 and its comment line after 0.5, while both
            // sounds start at once.
            AddTimer(0.1f, delegate {
                _animationAlb.Play("Loc_01_zm1_Anim_Alb");
            });
            AudioManager.Instance.CreateSoundAudioSource("audio/Location_1_album_falls", 0.8f, false);
            AddTimer(0.5f, delegate
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc01_start_Anim_Alb");
            });
            AudioManager.Instance.CreateSoundAudioSource("audio/drawer_open", 0.8f, false);
        }
        else
            if (!Gamepoint.Checked("loc01_zm01_used_item_unicorn_head"))
            {
                // A wrong or empty cursor shows a prompt only until the head has been used; after
                // that such clicks do nothing.
                UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm01_use_item_unicorn_head");
            }
    }

    public void BbtMirrorZ1()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm01_BBT_Mirror");
    }

    /// <summary>
    /// Does not call the base hint. It asks for the tiara first, then the unicorn head inventory
    /// hint, and otherwise shows the close-zoom line.
    /// </summary>
    protected override void Hint(object sender, System.EventArgs e)
    {
        if (!Gamepoint.Checked("loc01_zm01_add_item_tiara"))
        { UIHintController.Instance.Hint("ITEM_tiara"); return; }

        if (Gamepoint.Checked("loc01_zt01_add_item_unicorn_head") && !Gamepoint.Checked("loc01_zm01_used_item_unicorn_head"))
        { UIHintController.Instance.HintInventory("Item_unicorn_head", "USE_unicorn_head"); return; }
        UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
    }
}
