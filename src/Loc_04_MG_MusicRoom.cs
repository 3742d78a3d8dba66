/*
 * Music room minigame scene. The player delivers the hand, violin, flute and a note that sets both
 * note flags. Each delivery uses up the held item, sets its flag and calls StartMG, which starts
 * MusiciansMGController once all five flags are set, and only once. Start reactivates the
 * controller and subscribes EndMG to OnEndMG if a game was started but not won; EndMG removes that
 * subscription. A hint during a running game ends it once per scene instance; otherwise it
 * suggests the next missing item.
 */
using System;
using UnityEngine;

public class Loc_04_MG_MusicRoom : MinigameBase
{
    [SerializeField]
    private GameObject _mgController;

    /// <summary>
    /// Set after the first hint-driven finish, so later hints in this scene instance do nothing
    /// while the game runs. It is false again on each load.
    /// </summary>
    private bool _stopClickHint;

    /// <summary>
    /// Запускает мини игру
    /// </summary>
    #region Methods (14)

    // Public Methods (10)

    private void Start()
    {
        base.Start();
        AddTimer(0.05f, () => {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_04_Piano_back", 0, 0, 0, 1);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_2", 20, 30, 0, 10, 1);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20, 30, 0, 10, 1);
        });
        if (Gamepoint.Checked("loc04_MG_MusicRoom_START") && !Gamepoint.Checked("loc04_MG_MusicRoom_WIN"))
        {
            _mgController.SetActive(true);
            // The subscription is made only here, so EndMG is attached when the scene reopens
            // mid-game; StartMG does not subscribe.
            MusiciansMGController.Instance.OnEndMG += EndMG;
        }
    }


    public void UseHand()
    {
        if (CursorItem("Item_music_hand"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc04_MG_MusicRoom_used_Item_music_hand");
            // StartMG runs on every delivery but does nothing until the last flag is set, so items
            // can be delivered in any order.
            StartMG();
            AudioManager.Instance.CreateSoundAudioSource("audio/use_music_instrument");
        }
        else if (!Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_hand"))
        {
            // Shown only while the hand hasn't been delivered; a wrong click afterwards shows
            // nothing.
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_MusicRoom_use_Item_music_hand");
        }
    }


    public void UseViolin()
    {
        if (CursorItem("Item_music_violin"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc04_MG_MusicRoom_used_Item_music_violin");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_music_instrument");
            StartMG();
        }
        else if (!Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_violin"))
        {

            UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_MusicRoom_use_Item_music_violin");
        }
    }


    public void UsePod()
    {
        if (CursorItem("Item_music_flute"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc04_MG_MusicRoom_used_Item_music_flute");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_music_instrument");
            StartMG();
        }
        else if (!Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_flute"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_MusicRoom_use_Item_music_flute");
        }
    }



    public void UseNote()
    {
        if (CursorItem("Item_note"))
        {
            // A single note item sets both note flags and fades in both notebooks.
            Gamepoint.Check("loc04_MG_MusicRoom_used_Item_note_1");
            Gamepoint.Check("loc04_MG_MusicRoom_used_Item_note_2");
            FadeIn("notebook_01", 0.5f);
            FadeIn("notebook_03", 0.5f);
            StartMG();
            AudioManager.Instance.CreateSoundAudioSource("audio/mg_musicians_pages");
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
        }
        else if (!Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_note_1"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_MusicRoom_use_Item_note_1");
        }
    }

    private void StartMG()
    {
        // Example: with the hand, violin and flute delivered but no note, the condition is false.
        // The note delivery then sets both note flags and this call starts the game. The START
        // flag stops it from starting twice.
        if (Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_note_1") && Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_note_2")
            && Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_flute") && Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_violin") && Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_hand") && !Gamepoint.Checked("loc04_MG_MusicRoom_START"))
        {
            _mgController.SetActive(true);
            MusiciansMGController.Instance.StartMG();
            Gamepoint.Check("loc04_MG_MusicRoom_START");
        }
    }


    public void UseChest()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_MusicRoom_Chest");
    }


    public void AddItemGlobe()
    {
        // The guard records the globe and leaves for Loc_04 only on the first pickup.
        if (!Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_globe"))
        {
            Gamepoint.Check("loc04_MG_MusicRoom_add_Item_globe");
            UIController.Instance.GoTo("Loc_04");
        }
    }

    public void AddItemHerbicide()
    {
        Gamepoint.Check("loc04_MG_MusicRoom_add_Item_Herbicide");
    }

    public void AddCristallMG()
    {
        Gamepoint.Check("loc04_MG_MusicRoom_add_Item_cristal_2");
    }

    public void MinigameExit()
    {
        // Exiting goes through UIMGController only while a game is started and not won; otherwise
        // the call does nothing.
        if (Gamepoint.Checked("loc04_MG_MusicRoom_START") && !Gamepoint.Checked("loc04_MG_MusicRoom_WIN"))
            UIController.Instance.UIMGController.MinigameExit();
    }

    private void EndMG()
    {
        // Unsubscribing keeps the handler from staying attached to the controller's event after
        // the game ends.
        MusiciansMGController.Instance.OnEndMG -= EndMG;
    }

    public void BbtNotes()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_MusicRoom_BBT_notes");
    }
    protected override void Hint(object sender, EventArgs e)
    {
        // Same guard as the location hint: only in this scene and with no zoom open.
        if (Application.loadedLevelName == "Loc_04_MG_MusicRoom" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            if (Gamepoint.Checked("loc04_MG_MusicRoom_START") && !Gamepoint.Checked("loc04_MG_MusicRoom_WIN"))
            {
                if (!_stopClickHint)
                {
                    MusiciansMGController.Instance.EndMG();
                    _stopClickHint = true;
                }
            }
            else if (!Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_Herbicide"))
            {
                UIHintController.Instance.Hint("ITEM_Herbicide");
            }
            else if (Gamepoint.Checked("loc04_MG_MusicRoom_WIN") && !Gamepoint.Checked("loc04_MG_MusicRoom_add_Item_globe"))
            {
                UIHintController.Instance.Hint("ITEM_globe");
            }
            else if (Gamepoint.Checked("loc03_zm1_add_Item_music_hand") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_hand"))
            {
                UIHintController.Instance.HintInventory("Item_music_hand", "USE_hand");
            }
            else if (Gamepoint.Checked("loc03_zm1_add_Item_music_violin") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_violin"))
            {
                UIHintController.Instance.HintInventory("Item_music_violin", "USE_violin");
            }

            else if (Gamepoint.Checked("loc05_ZT_Flute_Cleaning_add_Item_MusicViolin") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_music_flute"))
            {
                UIHintController.Instance.HintInventory("Item_music_flute", "USE_pod");
            }
            else if (Gamepoint.Checked("loc04_zm1_add_Item_note_01") && Gamepoint.Checked("loc06_zm02_add_Item_Note") && !Gamepoint.Checked("loc04_MG_MusicRoom_used_Item_note_1"))
            {
                UIHintController.Instance.HintInventory("Item_note", "USE_note_1");
            }
            else
            {
                // When nothing else is pending, the hint points at the exit to Loc_04.
                UIHintController.Instance.Hint("EXIT_Loc_04");
            }
        }
    }
    #endregion Methods
}
