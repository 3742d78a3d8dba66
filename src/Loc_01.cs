/*
 * Runs the first location's scene logic: on start it schedules looping ambient audio and uses
 * named Gamepoint flags to pick the intro cutscene or a tutorial step, then it answers scene
 * clicks and hint requests. Flags are read with Gamepoint.Checked and set with Gamepoint.Check.
 * Flags that the zoom scripts set (tiara, veil, powder box, unicorn head, key) therefore decide
 * both which tutorial step appears here and which hint key is sent. UI work goes through the
 * UIController.Instance singleton. Delayed actions are queued with AddTimer.
 */
using System;
using UnityEngine;

public class Loc_01 : LocationBase
{
    /// <summary>
    /// Alternates between 0 and 1 on each BbtDor call, starting from the int default of 0.
    /// </summary>
    int _counterBBT;

    void Start()
    {
        // Runs LocationBase's own startup before any location-specific work.
        base.Start();
        // Audio sources are created after a short delay rather than straight away in Start.
        AddTimer(0.05f, delegate
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_01_back", 0, 0, 0, 1); //фоновая МУЗЫКА
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_squeak", 20, 30, 0, 10, 1); //скрип
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20, 30, 0, 10, 1);

        });

        // The first three checks form one else-if chain, so at most one of them fires. The intro
        // wins on a fresh visit. Next comes the tutorial prompt if step 0 was never reached. Step
        // 1 runs only when the profile's tutorial value is 1. Example: intro seen, tutorial_step0
        // set, tutorial_step01 unset, tutorial 1 → step 1 starts after 0.5.
        if (!Gamepoint.Checked("loc01_start_intro_1"))
        {
            UIController.Instance.UICutsceneController.StartCutscene("intro_1", delegate
            {
                UIController.Instance.ScreenFader.FadeOut();
                UIController.Instance.UIDialogsController.ButtonTutorialAskShow();
                // The intro flag is set only inside the cutscene callback, so the intro plays
                // again on the next start if that callback never runs.
                Gamepoint.Check("loc01_start_intro_1");
            });
        }
        else
        if (!Gamepoint.Checked("tutorial_step0"))
        {
            UIController.Instance.UIDialogsController.ButtonTutorialAskShow();
        }
        else if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && Gamepoint.Checked("tutorial_step0") && !Gamepoint.Checked("tutorial_step01"))
        {
            AddTimer(0.5f, delegate
            {
                UIController.Instance.UITutorial.StartTutorialStep(1);
            });
        }
        // These two checks are independent of the chain above and can fire in the same Start. Step
        // 4 also needs the powder box taken and the zt01 zoom not yet opened.
        if (Gamepoint.Checked("tutorial_step02") && !Gamepoint.Checked("tutorial_step03"))
        {
            AddTimer(0.5f, delegate
            {
                UIController.Instance.UITutorial.StartTutorialStep(3);
            });
        }
        if (Gamepoint.Checked("tutorial_step03") && !Gamepoint.Checked("tutorial_step04") && Gamepoint.Checked("loc01_zm03_add_item_powder_box") && !Gamepoint.Checked("loc01_zt01_open"))
        {
            AddTimer(0.5f, delegate
            {
                UIController.Instance.UITutorial.StartTutorialStep(4);
            });
        }
    }

    /// <summary>
    /// Moves the tutorial toward step 2 from either the step-0 or the step-1 state. Both conditions
    /// are tested in order, so each state gets a delayed StartTutorialStep(2).
    /// </summary>
    public void Tutor1()
    {
        if (Gamepoint.Checked("tutorial_step0") && !Gamepoint.Checked("tutorial_step01"))
        {
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
            AddTimer(0.5f, delegate
            {
                UIController.Instance.UITutorial.StartTutorialStep(2);
            });
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
        }
        if (Gamepoint.Checked("tutorial_step01") && !Gamepoint.Checked("tutorial_step02"))
        {
            AddTimer(0.5f, delegate
            {
                UIController.Instance.UITutorial.StartTutorialStep(2);
            });
        }
    }

    /// <summary>
    /// While between steps 01 and 02, closing hides the current step. While between 02 and 03, it
    /// queues step 3 after 0.5.
    /// </summary>
    public void OnClose()
    {
        if (Gamepoint.Checked("tutorial_step01") && !Gamepoint.Checked("tutorial_step02"))
        {
            UIController.Instance.UITutorial.HideCurrentTutorialStep();
        }
        if (Gamepoint.Checked("tutorial_step02") && !Gamepoint.Checked("tutorial_step03"))
        {
            Debug.Log("lol");
            AddTimer(0.5f, delegate {
                UIController.Instance.UITutorial.StartTutorialStep(3);

            });
        }
    }



    public void BbtDor()
    {
        // Each call flips _counterBBT 0→1→0, and both branches show a comment line.
        if (_counterBBT == 0)
        {
            UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_BBT_Dor_2");
            _counterBBT += 1;
        }
        else if (_counterBBT == 1)
        {
            UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_BBT_Dor_2");
            _counterBBT = 0;
        }
    }

    public void BbtPicture()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_BBT_picture");
    }


    /// <summary>
    /// The base hint runs first. Only in the Loc_01 scene with no zoom open does the code then walk
    /// the quest flags in story order, sending one hint key and returning on the first match.
    /// Example: tiara taken, veil not → "zn_02". If nothing matches, only the base hint has run.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
        base.Hint(sender, e);
        if (Application.loadedLevelName == "Loc_01" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            if (!Gamepoint.Checked("loc01_zm01_add_item_tiara"))
            {
                UIHintController.Instance.Hint("zn_01");
                {
                    return;
                }
            }
            if (!Gamepoint.Checked("loc01_zm02_add_item_veil"))
            {
                UIHintController.Instance.Hint("zn_02");
                {
                    return;
                }
            }
            // Reached only with both tiara and veil taken. It points to zn_03 until the powder box
            // is picked up.
            if (Gamepoint.Checked("loc01_zm02_add_item_veil") && Gamepoint.Checked("loc01_zm01_add_item_tiara") &&
            !Gamepoint.Checked("loc01_zm03_add_item_powder_box"))
            {
                UIHintController.Instance.Hint("zn_03");
                {
                    return;
                }
            }
            if (Gamepoint.Checked("loc01_zm03_add_item_powder_box") && !Gamepoint.Checked("loc01_zt01_add_item_unicorn_head"))
            {
                // Sends an item key rather than a zone key while the powder box is held and the
                // unicorn head is not yet obtained.
                UIHintController.Instance.Hint("Item_puffbox_closed"); {
                    return;
                }
            }
            if (Gamepoint.Checked("loc01_zt01_add_item_unicorn_head") && !Gamepoint.Checked("loc01_zm01_used_item_unicorn_head"))
            {
                UIHintController.Instance.Hint("zn_01");
                {
                    return;
                }
            }
            if (Gamepoint.Checked("loc01_zm01_used_item_unicorn_head") && !Gamepoint.Checked("loc01_MG_01_Win"))
            {
                UIHintController.Instance.Hint("GO_MG");
                {
                    return;
                }
            }
            // After the minigame win, points back to zn_03 until the combined tiara-and-veil item
            // is taken.
            if (Gamepoint.Checked("loc01_MG_01_Win") && !Gamepoint.Checked("loc01_zm03_add_item_tiaraAnDveil"))
            {
                UIHintController.Instance.Hint("zn_03");
                {
                    return;
                }
            }
            if (Gamepoint.Checked("loc01_zm03_add_item_tiaraAnDveil") && !Gamepoint.Checked("loc01_zm02_used_item_veil"))
            {
                UIHintController.Instance.Hint("zn_02");
                {
                    return;
                }
            }
            if (Gamepoint.Checked("loc01_zm02_used_item_veil") && !Gamepoint.Checked("loc01_zm02_used_item_key"))
            {
                UIHintController.Instance.Hint("zn_02");
                {
                    return;
                }
            }
            // Once the key is used this stays the last hint.
            if (Gamepoint.Checked("loc01_zm02_used_item_key"))
            {
                UIHintController.Instance.Hint("zn_02");
                {
                    return;
                }
            }
        }
    }
}
