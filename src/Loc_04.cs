/*
 * Location scene. On start it queues ambient loops and shows a first-visit BBT once. The first
 * time after the piano minigame is won, it plays the stair-rise animation. The niche is shown only
 * after the music room minigame is won. Hint runs only in this scene with no zoom open; it walks a
 * fixed list of Gamepoint conditions, points at zoom zn_1 or zn_2 or at one of the two minigames,
 * and falls back to the map hint.
 */
using System;
using UnityEngine;

public class Loc_04 : LocationBase
{
    /// <summary>
    /// Аниматор ступенек
    /// </summary>
    #region Fields (3)

    [SerializeField]
    private Animator _animatorStep;

    [SerializeField]
    private GameObject _StepsParticles;

    [SerializeField]
    private GameObject _nisha;
    #endregion Fields


    private void Start()
    {
        #region Методы

        base.Start();
        // The three ambient loops are created after a 0.05-second timer, not directly in Start.
        AddTimer(0.05f, () => {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_04_back", 0, 0, 0, 1);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_2", 20, 30, 0, 10, 1);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20, 30, 0, 10, 1);
        });

        // The flag is set right after showing the BBT, so it appears only on the first visit.
        if (!Gamepoint.Checked("loc04_first_bbt"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_first_bbt");
            Gamepoint.Check("loc04_first_bbt");
        }
        #endregion Методы
        #region Ступеньки

        // The rise plays once because its flag is set immediately. Later visits take the else
        // branch, which only re-enables the animator and calls no Play.
        if (Gamepoint.Checked("loc04_MG_Piano_WIN") && !Gamepoint.Checked("loc04_AnimationsStepsRiseOff"))
        {
            _StepsParticles.SetActive(true);
            _animatorStep.enabled = true;
            _animatorStep.Play("Loc_04_Animations_Steps_Rise");
            // The BBT and the stairs sound wait half a second into the rise.
            AddTimer(0.5f, () => {
                UIController.Instance.UIBBTController.ShowBBT("id_loc04_Animations_Steps_Rise");
                AudioManager.Instance.CreateSoundAudioSource("audio/Location_4_stairs");
            });
            Gamepoint.Check("loc04_AnimationsStepsRiseOff");
        }
        else if (Gamepoint.Checked("loc04_AnimationsStepsRiseOff"))
        {
            _animatorStep.enabled = true;
        }
        #endregion Ступеньки

        // This is re-evaluated on every start, so the niche appears on the first entry after the
        // music room win.
        if (Gamepoint.Checked("loc04_MG_MusicRoom_WIN"))
            _nisha.SetActive(true);
        else
            _nisha.SetActive(false);
    }

    public void BbtLocClose()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc04_BbtLocClose");
    }
    public void BbtBoard()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc04_BbtBoard");
    }

    protected override void Hint(object sender, EventArgs e)
    {
        // The level-name and open-zoom checks keep this handler silent in other scenes and while a
        // zoom is open.
        if (Application.loadedLevelName == "Loc_04" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            // The first true branch wins. The first three all point at zn_1: the piano key, then
            // the scissors once taken in loc06, then the note once the scissors are used.
            if (!Gamepoint.Checked("loc04_zm1_piano_key"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc06_add_ItemScissors") && !Gamepoint.Checked("loc04_zm01_used_Item_scissors"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (Gamepoint.Checked("loc04_zm01_used_Item_scissors") && !Gamepoint.Checked("loc04_zm1_add_Item_note_01"))
            {
                UIHintController.Instance.Hint("zn_1");
            }
            else if (!Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_Herbicide"))
            {
                // Music room steps: the herbicide, the globe after the win, delivering the hand,
                // violin, flute and note, then finishing a started game.
                UIHintController.Instance.Hint("GO_MG_music_room");
            }
            else if (Gamepoint.Checked("loc04_MG_MusicRoom_WIN") && !Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_globe"))
            {
                UIHintController.Instance.Hint("GO_MG_music_room");
            }
            else if (Gamepoint.Checked("loc03_zm1_add_Item_music_hand") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_hand"))
            {
                UIHintController.Instance.Hint("GO_MG_music_room");
            }
            else if (Gamepoint.Checked("loc03_zm1_add_Item_music_violin") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_violin"))
            {
                UIHintController.Instance.Hint("GO_MG_music_room");
            }

            else if (Gamepoint.Checked("loc05_ZT_Flute_Cleaning_add_Item_MusicViolin") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_flute"))
            {
                UIHintController.Instance.Hint("GO_MG_music_room");
            }
            else if (Gamepoint.Checked("loc04_zm1_add_Item_note_01") && Gamepoint.Checked("loc06_zm02_add_Item_Note") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_note_1"))
            {
                UIHintController.Instance.Hint("GO_MG_music_room");
            }
            else if (Gamepoint.Checked("loc04_MG_MusicRoom_START") && !Gamepoint.Checked("loc04_MG_MusicRoom_WIN"))
            {
                UIHintController.Instance.Hint("GO_MG_music_room");
            }
            else if (!Gamepoint.Checked("loc04_MG_Piano_add_Item_rake"))
            {
                // Piano steps: the rake, then the keys once all four key flags from loc02, loc03
                // and loc04 are set, then the loc11 key, then the win once everything is placed.
                UIHintController.Instance.Hint("GO_MG_piano");
            }
            else if (Gamepoint.Checked("loc04_zm1_piano_key") && Gamepoint.Checked("loc03_zm2_add_Item_piano_keys") && Gamepoint.Checked("loc02_zm03_add_Item_PianoKeys") && Gamepoint.Checked("loc03_zm1_item_piano_key") && !Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys"))
            {
                UIHintController.Instance.Hint("GO_MG_piano");
            }
            else if (Gamepoint.Checked("loc11_Dialog_End_Add_key_piano") && !Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano"))
            {
                UIHintController.Instance.Hint("GO_MG_piano");
            }
            else if (!Gamepoint.Checked("loc04_MG_Piano_WIN") && Gamepoint.Checked("loc04_MG_Piano_add_Item_rake") && Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano") && Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys"))
            {
                UIHintController.Instance.Hint("GO_MG_piano");
            }
            else if (Gamepoint.Checked("loc06_zm02_add_Item_BookKey") && !Gamepoint.Checked("loc04_zm02_used_Item_BookKey"))
            {
                UIHintController.Instance.Hint("zn_2");
            }
            else
            {
                // When nothing in this location is pending, the map hint takes over.
                MapHint.HintMap("Loc_04");
            }
        }
    }
}
