/*
 * Sets up the Loc_03 scene on each load from Gamepoint flags. It starts the ambient loops, puts
 * the portal in one of three states, runs the fountain fill and adds task 04 once each after the
 * queen dialog flag, may resume tutorial step 11, and schedules the harlequin dialog on a first
 * visit. The dialog plays as a cutscene whose completion callback unlocks Loc_04, sets the dialog
 * flag, restores control and adds task 03. Hint walks an ordered chain of flags and falls back to
 * a map hint when no branch matches.
 */
using System;
using UnityEngine;

public class Loc_03 : LocationBase
{
    [SerializeField]
    private Animator _portalAnimator;

    [SerializeField]
    private Animator _waterAnimator;

    [SerializeField]
    private Animator _animatorLightFontamLoc;

    #region Mono
    private void Start()
    {
        base.Start();

        // The background and ambience sources are created 0.05 s after Start rather than
        // immediately.
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_03_back", 0);

            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_leaves", 20, 30, 0, 10, 1);

            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20, 30, 0, 10, 1);
        });

        if (!Gamepoint.Checked("loc03_start_bbt"))
        {
            Gamepoint.Check("loc03_start_bbt");
        }

        // On the first load after the fountain win, the open animation plays and
        // loc03_Portal_Opened is set, so later loads take the next branch; the bubble 0.5 s later
        // sets its own flag.
        if (Gamepoint.Checked("loc03_MG_Fountain_Win") && !Gamepoint.Checked("loc03_Portal_Opened"))
        {
            _portalAnimator.enabled = true;
            _portalAnimator.Play("Loc_03_portal_Open");

            Gamepoint.Check("loc03_Portal_Opened");

            AudioManager.Instance.CreateSoundAudioSource("audio/Location_3_portal", 0.8f);

            AddTimer(0.5f, () => 
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc03_GO_Portal");
                Gamepoint.Check("loc03_GO_Portal_BBT");
            });
        }
        else if (Gamepoint.Checked("loc03_MG_Fountain_Win") && !Gamepoint.Checked("loc03_Mirror_Hall_First_time"))
        {
            // On later loads, until the mirror hall first-time flag is set, the portal shows its
            // idle loop. The bubble flag is set inside the timer, so while it is still unset this
            // branch plays the sound and bubble again.
            FadeIn("portal_01", 0.5f);
            _portalAnimator.enabled = true;
            _portalAnimator.Play("Loc_03_portal");

            if (!Gamepoint.Checked("loc03_GO_Portal_BBT"))
            {
                AudioManager.Instance.CreateSoundAudioSource("audio/Location_3_portal", 0.8f);

                AddTimer(0.5f, () =>
                {
                    UIController.Instance.UIBBTController.ShowBBT("id_loc03_GO_Portal");
                    Gamepoint.Check("loc03_GO_Portal_BBT");
                });
            }
        }
        else
        {
            // Any other state, including after the mirror hall has been visited, hides the portal
            // and stops its animator.
            FadeOut("portal_01", 0.5f);

            _portalAnimator.enabled = false;
            _portalAnimator.Stop();
        }

        // Runs once after the queen dialog: the flag is set at once, while the bubble (0.5 s) and
        // the fill sound (0.2 s) come from timers.
        if (!Gamepoint.Checked("loc03_id_loc03_end_portal") && Gamepoint.Checked("loc11_dialog_Queen_end"))
        {
            AddTimer(0.5f, () =>
            {
                UIController.Instance.UIBBTController.ShowBBT("id_loc03_end_portal");
            });

            _waterAnimator.enabled = true;
            _waterAnimator.Play("Loc_03_WaterFill");

            AddTimer(0.2f, () => 
            {
                AudioManager.Instance.CreateSoundAudioSource("audio/Location_3_fill_fountain", 1f);
            });

            Gamepoint.Check("loc03_id_loc03_end_portal");
        }

        // Task 04 has its own flag, separate from the fountain fill, so each is added once
        // whatever the other's state.
        if (!Gamepoint.Checked("loc03_id_Task_04") && Gamepoint.Checked("loc11_dialog_Queen_end"))
        {
            UIController.Instance.UITaskController.AddTask("id_Task_04");
            Gamepoint.Check("loc03_id_Task_04");
        }

        // Resumes tutorial step 11 on re-entry when the profile has the tutorial on, step 10 is
        // done, step 11 is not, and the harlequin dialog has finished.
        if (ProfileManager.Instance.CurrentProfile.tutorial != 0
            && Gamepoint.Checked("tutorial_step10")
            && !Gamepoint.Checked("tutorial_step11")
            && Gamepoint.Checked("loc03_dialog_harlequin"))
        {
            AddTimer(0.5f, () =>
            {
                UIController.Instance.UITutorial.StartTutorialStep(11);
            });
        }

        #region Dialog_harlequin
        // First visit: the dialog starts 1 s after load.
        if (!Gamepoint.Checked("loc03_dialog_harlequin"))
        {
            AddTimer(1f, () =>
            {
                Dialog_harlequin();
            });
        }
        #endregion 

        // The fountain light animation plays while the zone 2 piano keys are taken but the
        // fountain puzzle is not yet won.
        if (!Gamepoint.Checked("loc03_MG_Fountain_Win") && Gamepoint.Checked("loc03_zm2_add_Item_piano_keys"))
        {
            _animatorLightFontamLoc.enabled = true;
            _animatorLightFontamLoc.Play("light_FONTAN");
        }
    }
    #endregion

    /// <summary>
    /// Turns player control off; within this class, only the StartDialog callback turns it back on.
    /// </summary>
    public void SetControlEnabled()
    {
        UIController.Instance.controlEnabled = false;
    }

    #region Dialog_harlequin

    /// <summary>
    /// loc03_harlequine_dialog_start is set here, but Start tests loc03_dialog_harlequin, which
    /// only the cutscene callback sets, so an unfinished cutscene is scheduled again on the next
    /// load.
    /// </summary>
    public void Dialog_harlequin()
    {
        FadeOut("harlequin", 0.5f);
        Gamepoint.Check("loc03_harlequine_dialog_start");
        StartDialog();
    }

    private void StartDialog()
    {
        UIController.Instance.controlEnabled = false;
        // Control stays off for the whole cutscene, and the callback re-enables it after the flag,
        // the bubble and the Loc_04 unlock.
        UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc03_harlequin_01", delegate
        {
            UIController.Instance.UITutorial.StartTutorialStep(11);
            UIController.Instance.pathfind.MakeLocationAvaliable("Loc_04");
            UIController.Instance.ScreenFader.FadeOut(null);
            GamepointManager.Instance.Check("loc03_dialog_harlequin");
            UIController.Instance.UIBBTController.ShowBBT("id_loc03_Dialog_BBT_End");
            UIController.Instance.controlEnabled = true;
            UIController.Instance.UITaskController.AddTask("id_Task_03");
        });

    }
    #endregion

    #region Hint

    protected override void Hint(object sender, EventArgs e)
    {
        // Hints only in Loc_03 with no zoom open. Branches are tested top to bottom and the first
        // match wins, so an unfinished earlier step hides every later one.
        if (Application.loadedLevelName == "Loc_03" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            if (!Gamepoint.Checked("loc03_dialog_harlequin"))
            {
                UIHintController.Instance.Hint("Dialog_harlequin");
            }
            else if (!Gamepoint.Checked("loc03_zm1_item_piano_key"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (!Gamepoint.Checked("loc03_zm02_add_Item_zt_cleaning_flute"))
            {
                UIHintController.Instance.Hint("zn_2");
            }

            else if (Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_Herbicide") && !Gamepoint.Checked("loc03_zm01_used_Item_herbicide"))
            {
                UIHintController.Instance.Hint("zn_3");
            }
            else if (Gamepoint.Checked("loc03_zm01_used_Item_herbicide") && !Gamepoint.Checked("loc03_zm1_add_Item_fauset"))
            {
                UIHintController.Instance.Hint("zn_3");
            }
            else if (Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty") && !Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full") && !Gamepoint.Checked("loc03_zm1_add_Item_music_violin"))
            {
                // The violin and hand branches share the full-bucket condition: with the violin
                // taken but the hand not, the violin branch fails and the hand branch still gives
                // zn_1.
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc03_zm01_used_Item_water_bucket_full") && !Gamepoint.Checked("loc03_zm1_add_Item_music_hand"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            //Вторая локация фонтана
            else if (Gamepoint.Checked("loc03_zm1_add_Item_fauset") && !Gamepoint.Checked("loc03_zm02_used_Item_valve"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc03_zm02_used_Item_valve") && !Gamepoint.Checked("loc03_zm02_used_Item_rake"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc03_zm02_used_Item_rake") && !Gamepoint.Checked("loc03_zm2_add_Item_piano_keys"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc03_zm2_add_Item_piano_keys") && !Gamepoint.Checked("loc03_MG_Fountain_Win"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc03_MG_Fountain_Win") && !Gamepoint.Checked("loc03_Mirror_Hall_First_time"))
            {
                UIHintController.Instance.Hint("GO_Loc_11");
            }
            else if (Gamepoint.Checked("loc06_add_ItemWaterBucketEmpty")
                    && Gamepoint.Checked("loc03_Mirror_Hall_First_time")
                    && !Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty"))
            {
                UIHintController.Instance.Hint("zn_2_1");
            }
            else if (Gamepoint.Checked("loc03_zm02_used_item_water_bucket_empty") && !Gamepoint.Checked("loc03_zm02_add_item_water_bucket_empty_full"))
            {
                UIHintController.Instance.Hint("zn_2_1");
            }
            else
            {
                // No step is open here, so the hint points through the map instead.
                MapHint.HintMap("Loc_03");
                
            }
        }
    }
    #endregion
}
