/*
 * Sets up the main location scene from saved gamepoint flags. It starts looping ambience shortly
 * after Start, grants a pending post-round item and decides whether the hidden-object particles
 * are shown. It also schedules the harlequin dialogue until the casket flag is checked. The other
 * public methods are scene callbacks: they swap toy sprites, check progress flags, reload the
 * scene with a round's win flag, or launch the dialogue cutscene. Hint picks one hint target from
 * an ordered chain of flag tests and falls back to the map hint.
 */
using System;
using UnityEngine;

public class Loc_06 : LocationBase
{
    [SerializeField]
    GameObject _hoParticles;
    
    void Start ()
    {
        base.Start();
        // Ambience starts from a 0.05-second timer instead of directly in Start. The two add-on
        // sounds use the same argument set.
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_06_back", 0f, 0f, 0f, 1f);
            AudioManager.Instance.CreateRepeatableAudioSource ("audio/ambience_add_squeak", 20f, 30f, 0f, 10f, 1f);
            AudioManager.Instance.CreateRepeatableAudioSource ("audio/ambience_add_tension_1", 20f, 30f, 0f, 10f, 1f);
        });
        
        if (!Gamepoint.Checked ("loc06_start_bbt"))
        {
            Gamepoint.Check ("loc06_start_bbt");
        }

        // The non-short-circuit & on two bools reads both flags but gives the same result as &&.
        // The book reward is tested before the helmet reward, so when both rounds are won the
        // helmet branch only runs on a later entry, once the book flag is checked.
        if (Gamepoint.Checked("loc06_HO_02_WIN") & !Gamepoint.Checked("loc06_HO_WIN_Add_Item_book_2"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_book_mg", () =>
            {
                Gamepoint.Check("loc06_HO_WIN_Add_Item_book_2");
            });
            // Particles are hidden here, but the tests below run afterwards and can switch them on
            // again.
            SwitchHoParticlesActive(false);
        }
        else if (Gamepoint.Checked("loc06_HO_01_WIN") & !Gamepoint.Checked("AddingItemAfterHoMg_Item_helmet"))
        {
            AddingItemAfterHoMg ("Item_helmet","loc06_HO_WIN_Add_item_littleHelmet_zt");
            SwitchHoParticlesActive(false);
        }
        
        // The particle tests run in sequence, and each later match overrides an earlier one.
        // Example: HO_01 is won and the helmet flag is checked, so this block hides the particles.
        // If the boot is held and HO_02 is not won, the next block shows them again.
        if (!Gamepoint.Checked("loc06_HO_WIN_Add_item_littleHelmet_zt") && Gamepoint.Checked("loc06_ClickHo_Item_3"))
        {
            SwitchHoParticlesActive(true);
        }
        
        else if (Gamepoint.Checked("loc06_HO_01_WIN"))
        {
            SwitchHoParticlesActive(false);
        }

        if (Gamepoint.Checked("loc05_zm01_add_Item_little_boot") && !Gamepoint.Checked("loc06_HO_02_WIN"))
        {
            SwitchHoParticlesActive(true);
        }
        
        else if (Gamepoint.Checked("loc06_HO_02_WIN"))
        {
            SwitchHoParticlesActive(false);
        }
        
        // This test runs last, so once the second book is added the particles end up hidden
        // whatever the earlier tests chose.
        if (Gamepoint.Checked("loc06_HO_WIN_Add_Item_book_2"))
        {
            SwitchHoParticlesActive(false);
        }
        // The harlequin dialogue is scheduled again one second after every entry until the casket
        // flag is checked.
        if (!Gamepoint.Checked ("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt"))
        {
            AddTimer (1f, () =>
            {
                Dialog_harlequin();
            });
        }
    }
    /// <summary>
    /// Called with no argument, the default false hides the particle object.
    /// </summary>
    public void SwitchHoParticlesActive (bool active = false)
    {
        if (active)
        {
            _hoParticles.SetActive(true);
        }
        else
        {
            _hoParticles.SetActive(false);
        }
    }
    /// <summary>
    /// Fades the first toy to its alternate sprite over 0.5 seconds, checks its click flag and
    /// plays the click sound. The second and third handlers follow the same pattern.
    /// </summary>
    public void ClickHoDrag_1 ()
    {
        FadeOut ("toy_1", 0.5f);
        FadeIn ("toy_1_02", 0.5f);
        Gamepoint.Check ("loc06_ClickHo_Item_1");
        AudioManager.Instance.CreateSoundAudioSource ("audio/click_flag", 0.8f, false);
    }
    public void ClickHoDrag_2 ()
    {
        FadeOut ("toy_2", 0.5f);
        FadeIn ("toy_2_02", 0.5f);
        Gamepoint.Check ("loc06_ClickHo_Item_2");
        AudioManager.Instance.CreateSoundAudioSource ("audio/click_flag", 0.8f, false);
    }
    public void ClickHoDrag_3 ()
    {
        FadeOut ("toy_3", 0.5f);
        FadeIn ("toy_3_02", 0.5f);
        Gamepoint.Check ("loc06_ClickHo_Item_3");
        // Only the third toy turns the particles on. Its flag is the one Start reads to restore
        // that state on the next entry.
        SwitchHoParticlesActive (true);
        AudioManager.Instance.CreateSoundAudioSource ("audio/click_flag", 0.8f, false);
    }
    /// <summary>
    /// Checks the first round's win flag and loads Loc_06 through UIController, so Start runs again
    /// and applies the post-round branches. TestHO2 does the same for the second round.
    /// </summary>
    public void TestHO1 ()
    {
        Gamepoint.Check("loc06_HO_01_WIN");
        UIController.Instance.GoTo ("Loc_06");
    }
    public void TestHO2 ()
    {
        Gamepoint.Check ("loc06_HO_02_WIN");
        UIController.Instance.GoTo ("Loc_06");
    }
    public void Dialog_harlequin ()
    {
        StartDialog ();
    }
	/// <summary>
	/// Fades out the harlequin and disables player control for the cutscene. The completion
	/// callback restores control before showing the id_loc06_Dialog_BBT_End BBT.
	/// </summary>
	public void StartDialog ()
    {
        FadeOut ("harlequine", 0.5f);
        Gamepoint.Check ("loc06_harlequine_dialog_start");
        UIController.Instance.controlEnabled = false;
        UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc06_harlequin_01", () =>
        {
            UIController.Instance.controlEnabled = true;
            UIController.Instance.UIBBTController.ShowBBT ("id_loc06_Dialog_BBT_End");
        });
    }
    public void AddItemWaterBucketEmpty ()
    {
        Gamepoint.Check ("loc06_add_ItemWaterBucketEmpty");
    }
    public void AddItemScissors ()
    {
        Gamepoint.Check ("loc06_add_ItemScissors");
    }

    protected override void Hint (object sender, EventArgs e)
    {
        // Hints are given only while Loc_06 is the loaded level and no zoom is open. The zoom
        // views have their own Hint overrides.
        if (Application.loadedLevelName == "Loc_06" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            // The chain is ordered, so the first branch whose condition holds wins and earlier
            // goals mask later ones. Example: after the casket flag with HO_01 not won, GO_HO_01
            // is shown even if the boot is held and HO_02 is pending.
            if (!Gamepoint.Checked ("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt"))
            {
                UIHintController.Instance.Hint ("HINT_ITEM_1");
            }
            else if (Gamepoint.Checked ("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt") && !Gamepoint.Checked ("loc06_HO_01_WIN"))
            {
                UIHintController.Instance.Hint ("GO_HO_01");
            }
            else if (Gamepoint.Checked ("loc05_zm01_add_Item_little_boot") && !Gamepoint.Checked ("loc06_HO_02_WIN"))
            {
                UIHintController.Instance.Hint ("GO_HO_02");
            }
            else if (Gamepoint.Checked ("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt") && !Gamepoint.Checked ("loc06_add_ItemWaterBucketEmpty"))
            {
                UIHintController.Instance.Hint ("ITEM_water_bucket_empty");
            }
            else if (Gamepoint.Checked ("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt") && !Gamepoint.Checked ("loc06_add_ItemScissors"))
            {
                UIHintController.Instance.Hint ("ITEM_Scissors");
            }
            else if (!Gamepoint.Checked ("loc06_zm01_add_Item_net"))
            {
                UIHintController.Instance.Hint ("zn_1");
            }
            else if (Gamepoint.Checked ("loc05_add_Item_screwdriver") && !Gamepoint.Checked ("loc06_zm02_used_Item_screwdriver"))
            {
                UIHintController.Instance.Hint ("zn_1");
            }
            else if (Gamepoint.Checked ("loc06_zm02_used_Item_screwdriver") && !Gamepoint.Checked ("loc06_zm01_CLICK_telescope"))
            {
                UIHintController.Instance.Hint ("zn_1");
            }
            else if (Gamepoint.Checked ("loc06_zm01_CLICK_telescope") && !Gamepoint.Checked ("loc06_zm01_add_Item_mirror_puzzle_part"))
            {
                UIHintController.Instance.Hint ("zn_1");
            }
            else if (!Gamepoint.Checked ("loc06_zm02_add_Item_cleaner"))
            {
                UIHintController.Instance.Hint ("zn_2");
            }
            else if (Gamepoint.Checked ("loc06_add_ItemScissors") && !Gamepoint.Checked ("loc06_zm02_used_Item_clippers"))
            {
                UIHintController.Instance.Hint ("zn_2");
            }
            else if (Gamepoint.Checked ("loc06_zm02_used_Item_clippers") && !Gamepoint.Checked ("loc06_zm02_add_Item_Note"))
            {
                UIHintController.Instance.Hint ("zn_2");
            }
            else if (Gamepoint.Checked ("loc06_zm02_add_Item_Note") && !Gamepoint.Checked ("loc06_zm02_add_Item_BookKey"))
            {
                UIHintController.Instance.Hint ("zn_2");
            }
            else if (!Gamepoint.Checked ("loc06_zm03_add_Item_book_1"))
            {
                UIHintController.Instance.Hint ("zn_3");
            }
            else if (!Gamepoint.Checked ("loc06_zm03_Click_blanket"))
            {
                UIHintController.Instance.Hint ("zn_3");
            }
            else if (Gamepoint.Checked ("loc06_zm03_Click_blanket") && !Gamepoint.Checked ("loc06_zm03_click_NarrativeOpen"))
            {
                UIHintController.Instance.Hint ("zn_3");
            }
            else if (Gamepoint.Checked ("loc06_zm03_click_NarrativeOpen") && !Gamepoint.Checked ("loc06_zm03_click_NarrativeClose"))
            {
                UIHintController.Instance.Hint ("zn_3");
            }
            else if (Gamepoint.Checked ("loc05_zm01_add_Item_little_boot") && Gamepoint.Checked ("loc06_zm03_click_NarrativeClose") && !Gamepoint.Checked ("loc06_zm03_used_item_little_boot"))
            {
                UIHintController.Instance.Hint ("zn_3");
            }
            else if (Gamepoint.Checked ("loc06_zm03_used_item_little_boot") && !Gamepoint.Checked ("loc06_zm03_add_Item_littleSword_zt"))
            {
                UIHintController.Instance.Hint ("zn_3");
            }
            else
            {
                // Once every listed step is done, the hint falls back to the map hint for Loc_06.
                MapHint.HintMap ("Loc_06");
            }
        }
    }
}
