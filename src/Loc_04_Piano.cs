/*
 * Runs the piano scene of location 4. Two inventory items must be put on the piano, in either
 * order, and whichever is used second starts the piano minigame through PianoController. Progress
 * lives in Gamepoint flags, so Start replays them on load and the hint handler picks its hint from
 * them. MinigameExit restores the shared UI and hands over to UIMGController only while the game
 * is unwon.
 */
using UnityEngine;
using System;

public class Loc_04_Piano : MinigameBase
{
    private void Start()
    {
        base.Start();
        // The ambient loops are created 0.05 s after base.Start rather than at once.
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_04_Piano_back", 0.0f, 00, 00.0f, 1.0f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_2", 20, 30, 0.0f, 10f, 1.0f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20, 30, 0.0f, 10f, 1.0f);
        });
        // On reload the flags are replayed: if the rake was taken and both keys were already used,
        // the piano game restarts without asking for any item again, unless it was already won.
        if (!Gamepoint.Checked("loc04_MG_Piano_WIN") && Gamepoint.Checked("loc04_MG_Piano_add_Item_rake") && Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano") && Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys") )
        {
            PianoController.Instance.StartMG();
        }
    }

    public void AddItemRake()
    {
        // Only sets the flag; Start and Hint read it, but the two item methods below do not.
        Gamepoint.Check("loc04_MG_Piano_add_Item_rake");        
    }

    public void BBT_Click_key_piano() {
        UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_Piano_use_Click_key_piano");
    }

    public void UsePianoKey() {
       // The item is consumed only when it is on the cursor; otherwise a message is shown, but
       // only until the piano keys have been used, so later clicks do nothing.
       if (CursorItem("Item_piano_keys"))
       {
            FadeIn("UsePianoKey", 0.5f);
            FadeIn("Piano Key 1", 0.5f);
            FadeIn("Piano Key 3", 0.5f);
            FadeIn("Piano Key 5", 0.5f);
            FadeIn("Piano Key 7", 0.5f);
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc04_MG_Piano_used_Item_piano_keys");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_piano_keys", 0.8f, false);
            // Starting the game needs the other item too; e.g. key_piano used first, then
            // piano_keys here: the flag is set, the game starts, and 0.5 s later key1 is swapped
            // for key2.
            if (Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano"))
            {
                PianoController.Instance.StartMG();
                AddTimer(0.5f, () =>
                {
                    FadeOut("key1", 0.5f);
                    FadeIn("key2", 0.5f);
                });
            }
        }
        else if (!Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys")) {
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_Piano_use_Item_piano_keys"); 
        }     
    }

    public void UseKeyPiano()
    {
        // Mirrors UsePianoKey with the two items swapped, so whichever item comes second starts
        // the minigame.
        if (CursorItem("Item_key_piano"))
        {
            FadeIn("key1", 0.5f);
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            Gamepoint.Check("loc04_MG_Piano_used_Item_key_piano");
            AudioManager.Instance.CreateSoundAudioSource("audio/use_piano_key", 0.8f, false);
            if (Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys"))
            {
                PianoController.Instance.StartMG();
                AddTimer(0.5f, () =>
                {
                    FadeOut("key1", 0.5f);
                    FadeIn("key2", 0.5f);
                });
            }
        }
        else if (!Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano"))
        {
            UIController.Instance.UIBBTController.ShowBBT("id_loc04_MG_Piano_use_Item_key_piano");
        }
    }

    public void MinigameExit() {
        // The map button comes back only once the map has been handed out in location 2.
        if (GamepointManager.Instance.Checked("loc02_Dialog_Add_Item_map"))
        {
            UIController.Instance.UiButtons.ButtonShowMap(true);
        }
        gameObject.SetActive(false);
        UIController.Instance.UIInventoryController.gameObject.SetActive(true);
        UIHintController.Instance.SetSkip(false);
        UIController.Instance.UIMGController.gameObject.SetActive(false);
        UIController.Instance.UiButtons.ShowButtons();
        // Both items used without a win means StartMG has run, so UIMGController is told the
        // minigame was left.
        if (!Gamepoint.Checked("loc04_MG_Piano_WIN") && Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano") && Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys"))
        {
            UIController.Instance.UIMGController.MinigameExit();
        }
    }
    protected override void Hint(object sender, EventArgs e)
    {
        // Hints apply only in this scene with no zoom open, and the first matching branch wins.
        if (Application.loadedLevelName == "Loc_04_MG_Piano" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
        {
            // Once the rake and both items are in, a hint ends the minigame through EndMG instead
            // of pointing at anything.
            if (Gamepoint.Checked("loc04_MG_Piano_add_Item_rake") && Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano") && Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys"))
            {
                PianoController.Instance.EndMG();
            }
            else if (!Gamepoint.Checked("loc04_MG_Piano_add_Item_rake"))
            {
                UIHintController.Instance.Hint("ITEM_rake");
            }
            else if (Gamepoint.Checked("loc04_zm1_piano_key") && Gamepoint.Checked("loc03_zm2_add_Item_piano_keys") && Gamepoint.Checked("loc02_zm03_add_Item_PianoKeys") && Gamepoint.Checked("loc03_zm1_item_piano_key") && !Gamepoint.Checked("loc04_MG_Piano_used_Item_piano_keys"))
            {
                // The piano keys hint needs four pickup flags from locations 2, 3 and 4, with the
                // keys still unused.
                UIHintController.Instance.HintInventory("Item_piano_keys", "USE_piano_key_0");
            }
            else if (Gamepoint.Checked("loc11_Dialog_End_Add_key_piano") && !Gamepoint.Checked("loc04_MG_Piano_used_Item_key_piano"))
            {
                // The piano key hint waits for the flag set at the end of location 11's dialog.
                UIHintController.Instance.HintInventory("Item_key_piano", "USE_key_piano");
            }
            else
            {
                // With nothing left to do here, the hint points to the exit.
                UIHintController.Instance.Hint("EXIT_loc_04");
            }
        }
    }
}
