/*
 * Fountain minigame scene: on the first run it shows a one-time BBT half a second after start, and
 * its hint request finishes the minigame through FountainMGController while this scene is loaded.
 */
using System;
using UnityEngine;

public class Loc_03_MG_Fountain : MinigameBase
{
    private void Start()
    {
        base.Start();
        UIHintController.Instance.Skip();
        if (!Gamepoint.Checked("loc03_MG_Fountain_first_Bbt"))
        {
            AddTimer(0.5f, () => UIController.Instance.UIBBTController.ShowBBT("id_loc03_MG_Fountain_first"));
            Gamepoint.Check("loc03_MG_Fountain_first_Bbt");
        }
    }

    public void MinigameExit()
    {
        UIController.Instance.UIMGController.MinigameExit();
    }

    protected override void Hint(object sender, EventArgs e)
    {
        if (Application.loadedLevelName == "Loc_03_MG_Fountain")
        {
            FountainMGController.Instance.EndMG();
        }
    }
}
