/*
 * Runs the Loc_05 scene. Start schedules ambient audio and a pending reward dialog, sets the
 * hidden-object particles from progress flags, and plays the intro cutscene or, on the next load,
 * its follow-up line. All progress lives in Gamepoint flags, which the zoom and minigame classes
 * below also set and read. The mirror piece (UseItemMirror here) and the silver powder
 * (Loc_05_z3_mirror) can be used in either order; whichever is used second opens the portal and
 * makes Loc_07 reachable. Hint walks an ordered chain of flag checks and shows the first one that
 * matches, falling back to the map hint.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Loc_05 : LocationBase
{
    /// <summary>
    /// Faded in one second after the mirror piece is used, in the same timer as the glass_portal
    /// fade.
    /// </summary>
    [SerializeField]
    private List<ObjectFader> _objectFaderInMirror;

    /// <summary>
    /// Faded in at once, in the same step that consumes the mirror piece.
    /// </summary>
    [SerializeField]
    private List<ObjectFader> _objectFaderInLight;

    /// <summary>
    /// Shown only while the chest has been opened and its hidden-object game is not yet won; Start
    /// and GoHo set it.
    /// </summary>
    [SerializeField]
    private GameObject _hoParticles;

    /// <summary>
    /// Plays both the light clip and the portal-open clip, so the two clips share one Animator.
    /// </summary>
    [SerializeField]
    private Animator _animation;

    /// <summary>
    /// Enabled only when Teleport_to_Square starts, then plays the portal clip.
    /// </summary>
    [SerializeField]
    private Animator _animationPortal;

    private void Start()
    {
        base.Start();

        // Runs 0.05 seconds later, so the particle and cutscene checks below have already run when
        // the audio and reward dialog start.
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_05_back", 0, 0, 0, 1f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_2", 20f, 30f, 0, 10, 1f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20f, 30f, 0f, 10f, 1f);

            // The reward dialog comes back on every visit after the hidden-object win until its
            // callback sets the _Add_Item_mirror flag. For example, won but not collected shows
            // the dialog and hides the particles.
            if (Gamepoint.Checked("loc05_HO_01_WIN") & !Gamepoint.Checked("loc05_HO_01_WIN_Add_Item_mirror"))
            {
                UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_mirror_puzzle_part", () => { Gamepoint.Check("loc05_HO_01_WIN_Add_Item_mirror"); });
                SwitchHoParticlesActive(false);
            }
        });

        // Particle state from flags: won gives off, opened but not won gives on, and not yet
        // opened gives off.
        if (Gamepoint.Checked("loc05_HO_01_WIN"))
        {
            SwitchHoParticlesActive(false);
        }
        else if (Gamepoint.Checked("loc05_Click_Open_Go") && !Gamepoint.Checked("loc05_HO_01_WIN"))
        {
            SwitchHoParticlesActive(true);
        }
        else
        {
            SwitchHoParticlesActive(false);
        }

        // On the first visit the cutscene's callback sets the flag and reloads Loc_05 through
        // GoTo. The next Start then takes the else-if branch and shows the follow-up line once,
        // since that branch sets its own flag straight away.
        if (!Gamepoint.Checked("loc05_moveLoc05MirrorSmashWow"))
        {
            UIController.Instance.UICutsceneController.StartCutscene("moveLoc05MirrorSmashWow", () => { Gamepoint.Check("loc05_moveLoc05MirrorSmashWow"); UIController.Instance.GoTo("Loc_05"); });
        }
        else if (Gamepoint.Checked("loc05_moveLoc05MirrorSmashWow") && !Gamepoint.Checked("loc05_moveLoc05MirrorSmashWowBBT"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_moveLoc05MirrorSmashWow");
            Gamepoint.Check("loc05_moveLoc05MirrorSmashWowBBT");
        }

    }

    /// <summary>
    /// Swaps the closed lid for the open one, shows the particles and sets the open flag that Start
    /// and Hint read.
    /// </summary>
    public void GoHo()
    {
        FadeIn("chest_lid_3", 0.5f);
        FadeOut("chest_lid_1", 0.5f);
        SwitchHoParticlesActive(true);
        Gamepoint.Check("loc05_Click_Open_Go");
        AudioManager.Instance.CreateSoundAudioSource("audio/ZT_cascet_open", 0.8f);
    }

    /// <summary>
    /// Input stays off for the 2 seconds of the portal clip. loc05_teleport_to_go is set at once,
    /// while loc05_teleport_to_Square, which Hint checks, is set only when the timer loads Loc_07
    /// and gives input back.
    /// </summary>
    public void Teleport_to_Square()
    {
        UIController.Instance.controlEnabled = false;
        Gamepoint.Check("loc05_teleport_to_go");


        _animationPortal.enabled = true;
        _animationPortal.Play("Loc_05_Portal_to_square");

        AddTimer(2f, () => { UIController.Instance.GoTo("Loc_07"); Gamepoint.Check("loc05_teleport_to_Square"); UIController.Instance.controlEnabled = true; });
    }

    /// <summary>
    /// Both branches pass the argument straight to SetActive; with no argument the particles are
    /// hidden.
    /// </summary>
    public void SwitchHoParticlesActive(bool active = false)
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

    public void AddItemScrewdriver()
    {
        Gamepoint.Check("loc05_add_Item_screwdriver");
    }

    /// <summary>
    /// Only a match from CursorItem consumes the piece. Without a match, a hint line is shown until
    /// the piece has been used, and after that such clicks do nothing.
    /// </summary>
    public void UseItemMirror()
    {
        if (CursorItem("Item_mirror_puzzle_part"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc05_used_Item_mirror_puzzle_part");

            foreach (ObjectFader objectFaderIn in _objectFaderInLight)
            {
                objectFaderIn.FadeInByTime(0.5f);
            }

            _animation.Play("Loc_05_LightPortal");
            AudioManager.Instance.CreateSoundAudioSource("audio/Location_5_use_mirror", 0.8f);


            // Every mirror fader fades in; the glass and the speech run once.
            AddTimer(1f, () =>
            {
                foreach (ObjectFader objectFaderIn in _objectFaderInMirror)
                {
                    objectFaderIn.FadeInByTime(0.5f);
                }
                FadeIn("glass_portal", 0.5f);
                UIController.Instance.UIBBTController.ShowBBT("id_loc05_GO_Portal");
            });


            // If the powder is already applied, this opens the portal after 1.5 seconds. If not,
            // Loc_05_z3_mirror.UseItemSilverPowder runs the same steps once the powder is applied
            // later.
            if (Gamepoint.Checked("loc05_used_Item_silverPowder"))
            {
                AddTimer(1.5f, () =>
                {
                    Gamepoint.Check("loc05_Go_portal_light");
                    _animation.Play("Loc_05_PortalOpen");
                    UIController.Instance.pathfind.MakeLocationAvaliable("Loc_07");
                    FadeIn("cristal", 0.5f);
                    FadeIn("mirrorportal1", 1f);
                });
            }
        }
        else if (!Gamepoint.Checked("loc05_used_Item_mirror_puzzle_part"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc05_use_Item_mirror_puzzle_part");
        }
    }

    public void BbtGoPortal()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc05_BBT_GO_Portal");
    }

    /// <summary>
    /// Works only in the Loc_05 scene with no zoom open. Only the first matching branch gives a
    /// hint, so the order sets the priority: chest, hidden objects, screwdriver, teleport, globe
    /// zoom (zn_1), knight zoom (zn_2), mirror piece, mirror zoom (zn_3), book minigame, then the
    /// map.
    /// </summary>
    protected override void Hint(object sender, EventArgs e)
    {
        if (Application.loadedLevelName == "Loc_05" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            if (!Gamepoint.Checked("loc05_Click_Open_Go"))
            {
                UIHintController.Instance.Hint("CLICK_OPEN_HO");
            }
            else if (Gamepoint.Checked("loc05_Click_Open_Go") && !Gamepoint.Checked("loc05_HO_01_WIN"))
            {
                UIHintController.Instance.Hint("GO_HO");
            }
            else if (!Gamepoint.Checked("loc05_add_Item_screwdriver"))
            {
                UIHintController.Instance.Hint("ITEM_screwdriver");
            }
            else if (!Gamepoint.Checked("loc05_teleport_to_Square") && Gamepoint.Checked("loc05_used_Item_silverPowder") && Gamepoint.Checked("loc05_used_Item_mirror_puzzle_part"))
            {
                UIHintController.Instance.Hint("GO_Loc_07_Teleport");
            }
            else if (Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_globe") && !Gamepoint.Checked("loc05_zm01_used_Item_globe"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc05_zm01_used_Item_globe") && !Gamepoint.Checked("loc05_zm01_add_item_mirror_puzzle_part"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc05_zm01_used_Item_globe") && !Gamepoint.Checked("loc05_zm01_add_Item_little_boot"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc06_add_ItemScissors") && !Gamepoint.Checked("loc05_zm01_used_Item_scissors"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc05_zm01_used_Item_scissors") && !Gamepoint.Checked("loc05_zm01_add_brideBottom"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc06_ZT_Sword_add_item_sword") && !Gamepoint.Checked("loc05_zm02_used_Item_sword"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc06_HO_WIN_Add_item_littleHelmet_zt") && !Gamepoint.Checked("loc05_zm02_used_Item_helmet"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc05_zm02_used_Item_helmet") && Gamepoint.Checked("loc05_zm02_used_Item_sword") && !Gamepoint.Checked("loc05_zm02_add_Item_mirror"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else if (Gamepoint.Checked("loc06_zm01_add_Item_mirror_puzzle_part") && Gamepoint.Checked("loc05_HO_01_WIN_Add_Item_mirror") && Gamepoint.Checked("loc05_zm02_add_Item_mirror") && !Gamepoint.Checked("loc05_used_Item_mirror_puzzle_part"))
            {
                UIHintController.Instance.HintInventory("Item_mirror_puzzle_part", "Use_Mirror_0");
            }
            else if (Gamepoint.Checked("loc06_ZT_Bride_add_Item_silverPowder") && !Gamepoint.Checked("loc05_used_Item_silverPowder"))
            {
                UIHintController.Instance.Hint("zn_3");
            }
            else if (!Gamepoint.Checked("loc05_MG_Book_Win") && Gamepoint.Checked("loc06_zm03_add_Item_book_1") && Gamepoint.Checked("loc06_HO_WIN_Add_Item_book_2"))
            {
                UIHintController.Instance.Hint("GO_MG_Books");
            }
            else if (Gamepoint.Checked("loc05_MG_Books_used_Item_book_1") && !Gamepoint.Checked("loc05_MG_Book_Win"))
            {
                UIHintController.Instance.Hint("GO_MG_Books");
            }
            else if (Gamepoint.Checked("loc05_MG_Book_Win") && !Gamepoint.Checked("loc05_MG_Books_add_Item_brideTop"))
            {
                UIHintController.Instance.Hint("GO_MG_Books");
            }
            else if (Gamepoint.Checked("loc05_MG_Book_Win") && !Gamepoint.Checked("loc05_MG_Books_add_Item_rose_fabric"))
            {
                UIHintController.Instance.Hint("GO_MG_Books");
            }
            else if (!Gamepoint.Checked("loc05_MG_Book_Win") && !Gamepoint.Checked("loc05_MG_Book_add_Item_growth_potion"))
            {
                UIHintController.Instance.Hint("GO_MG_Books");
            }
            else
            {
                MapHint.HintMap("Loc_05");
            }
        }
    }
}
