/*
 * The door minigame scene script. It starts a repeating background track 0.05 s after startup, and
 * MinigameExit defers to the UI minigame controller. A hint ends the minigame through
 * DressShopDoorMGController only when the loaded scene has this minigame's name.
 */
using UnityEngine;
using System;

public class Loc_08_MG_DressShopDoor : MinigameBase
{
    private void Start()
    {
        base.Start();
        AddTimer(0.05f, () =>
        {
            AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_06_back", 0f, 0f, 0f, 1.0f);
        });
    }

    public void MinigameExit ()
	{
		UIController.Instance.UIMGController.MinigameExit ();
	}

	protected override void Hint (object sender, EventArgs e) {
        if (Application.loadedLevelName == "Loc_08_MG_DressShopDoor") {
            DressShopDoorMGController.Instance.EndMG ();
        }
	}
}
