/*
 * Runs the mirror close-up: taking the veil, placing the ready veil on the reflection, and using
 * the key to start a cutscene that unlocks and enters Loc_02, plus comment lines and the zoom
 * hint. Using the ready veil turns UI control off and plays an animation. Control returns only
 * when SetSound or EndAnim runs, and each of those also adds a task. The same methods act
 * differently as the flags advance. _counterBBT is shared by UsedItemKey and BbtMirror.
 */
using System;
using UnityEngine;

public class Loc_01_z2_Mirror : ZoomBase
{
    [SerializeField]
    Animator _animZmMirrorFata;

    /// <summary>
    /// Counter shared by the key prompt and the mirror line, cycling 0→1→0.
    /// </summary>
    int _counterBBT;

    [SerializeField]
    SpriteRenderer _pipka;

    void Start()
    {
        base.Start();
        // If the veil was already used on an earlier visit, the veil animator is stopped when the
        // zoom opens.
        if (Gamepoint.Checked("loc01_zm02_used_item_veil"))
        {
            _animZmMirrorFata.Stop();
        }
    }

    public void AddItemVeil()
    {
        if (!Gamepoint.Checked("loc01_zm02_add_item_veil"))
        {
            Gamepoint.Check("loc01_zm02_add_item_veil");
            // The veil object is faded out so the picked-up veil disappears from the zoom.
            FadeOut("bridal_veil_2", 0.5f);
        }
    }

    public void UsedItemReadyVeil()
    {
        if (CursorItem("Item_ready_veil"))
        {
            // This flag is what Start checks to stop the animator on later visits.
            Gamepoint.Check("loc01_zm02_used_item_veil");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            // Swaps the pictures: the head and small veil fade in, the background veil piece and
            // first frame part fade out, and the second frame part fades in.
            FadeIn("z2_head", 0.5f);
            FadeIn("all_bridal_veil_small", 0.5f);
            FadeOut("bridal_veil_pipt_bg", 0.5f);
            FadeOut("mirror_frame_part_1", 0.5f);
            FadeIn("mirror_frame_part_2", 0.5f);
            // Input stays blocked until SetSound or EndAnim sets controlEnabled back to true.
            UIController.Instance.controlEnabled = false;
            _animZmMirrorFata.enabled = true;
            _animZmMirrorFata.Play("Loc_1_zm3_fata");
            AudioManager.Instance.CreateSoundAudioSource("audio/Location_1_UseReadyVeil", 0.8f, false);
            // The reflection's reaction fades in 3 after the veil is used.
            AddTimer(3, delegate { FadeIn("z2_reflection_alex_wonderment", 0.5f); });
            return;

        }
        else
            if (!Gamepoint.Checked("loc01_zm02_used_item_veil"))
            {
                UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_zm02_use_item_Veil_Tiara");

            }
    }

    public void UsedItemKey()
    {
        // Three cases: the held key triggers the move, a wrong click before the key is used shows
        // the prompt, and a click after the key with the cutscene flag still unset restarts
        // StartMove.
        if (CursorItem("Item_key"))
        {
            Gamepoint.Check("loc01_zm02_used_item_key");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            StartMove();
        }
        else
        if (!Gamepoint.Checked("loc01_zm02_used_item_key"))
        {
            if (_counterBBT == 0)
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_use_item_key");
                _counterBBT += 1;
            }
            else if (_counterBBT == 1)
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_use_item_key");
                _counterBBT = 0;
            }
        }
        else
        if (Gamepoint.Checked("loc01_zm02_used_item_key") && !Gamepoint.Checked("loc01_start_moveMirrorWow"))
        {
            StartMove();
        }

    }

    /// <summary>
    /// Closes any open zoom before the cutscene. The task and cutscene start only while the move
    /// flag is unset. The callback unlocks Loc_02, navigates there, and sets the flag last.
    /// </summary>
    private void StartMove()
    {
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom != null)
            UIController.Instance.UiZoomController.ButtonCloseZoom();
        if (!Gamepoint.Checked("loc01_start_moveMirrorWow"))
        {
            UIController.Instance.UITaskController.AddTask("id_Task_02");
            UIController.Instance.UICutsceneController.StartCutscene("moveLoc01zm02MirrorWow", delegate
            {

                UIController.Instance.ScreenFader.FadeOut();
                UIController.Instance.pathfind.MakeLocationAvaliable("Loc_02");
                UIController.Instance.GoTo("Loc_02");

                Gamepoint.Check("loc01_start_moveMirrorWow");
            });
        }
    }
    /// <summary>
    /// A held key is dropped back. Before the veil is used, an explanatory line is also shown.
    /// </summary>
    public void EarlyKey()
    {
        if (CursorItem("Item_key") && !Gamepoint.Checked("loc01_zm02_used_item_veil"))
        {
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
                UIController.Instance.UIBBTController.ShowBBT("id_Loc01_zm02_not_key");
            }
        }
        else
            if (CursorItem("Item_key"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
            }

    }
    /// <summary>
    /// Gives input back after the veil sequence, shows the ending line and adds task id_Task_09.
    /// </summary>
    public void SetSound()
    {
        UIController.Instance.controlEnabled = true;
        UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_Mirror_wow_EndAnim");
        UIController.Instance.UITaskController.AddTask("id_Task_09");
    }

    public void EndAnim()
    {
        UIController.Instance.controlEnabled = true;
        UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_Mirror_wow_EndAnim");
        UIController.Instance.UITaskController.AddTask("id_Task_09");

    }


    /// <summary>
    /// Before the veil is used, the line is shown with the counter cycling. Afterwards a different
    /// dressed-up line is shown.
    /// </summary>
    public void BbtMirror()
    {
        if (!Gamepoint.Checked("loc01_zm02_used_item_veil"))
        {
            if (_counterBBT == 0)
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_BbtMirror_1");
                _counterBBT += 1;
            }
            else if (_counterBBT == 1)
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_BbtMirror_1");
                _counterBBT = 0;
            }
        }
        else UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_BbtMirror_Dress_on");
    }

    public void BbtDress()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_BbtDress");
    }


    /// <summary>
    /// Reacts only to the held veil: it drops the item and shows a wrong-use line without changing
    /// any flag.
    /// </summary>
    public void BbtVeil()
    {
        if (CursorItem("Item_veil"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
            UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm02_use_Item_wrongTheVeil");

        }
    }





    /// <summary>
    /// Hints follow story order: take the veil, then use the ready veil once the combined item
    /// exists, then the key, then the cutscene. Each branch returns after sending its hint.
    /// </summary>
    protected override void Hint(object sender, System.EventArgs e)
    {
        if (!Gamepoint.Checked("loc01_zm02_add_item_veil"))
        { UIHintController.Instance.Hint("ITEM_veil"); return; }

        if (Gamepoint.Checked("loc01_zm03_add_item_tiaraAnDveil") && Gamepoint.Checked("loc01_zm02_add_item_veil") && !Gamepoint.Checked("loc01_zm02_used_item_veil"))
        {
            UIHintController.Instance.HintInventory("Item_ready_veil", "USE_veil");
            return;
        }
        if (Gamepoint.Checked("loc01_zm02_used_item_veil") && !Gamepoint.Checked("loc01_zm02_used_item_key"))
        {
            UIHintController.Instance.HintInventory("Item_key", "USE_key");
            return; }

        if (Gamepoint.Checked("loc01_zm02_used_item_key") && !Gamepoint.Checked("loc01_start_moveMirrorWow"))
        {
            UIHintController.Instance.Hint("VIDEO_start");
            return;
        }

        // Fallback when no mirror step remains.
        UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
    }

}
