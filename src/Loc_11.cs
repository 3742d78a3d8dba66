/*
 * Runs the queen location. Start restores ambient audio and the first-visit bubble, and handles
 * the redirect to Loc_03, the post-cafe transition, the portal effect, the pending queen dialogue
 * and an automatic zoom click. Cutscene handlers set the flags that later entries read.
 * DialogueQueen_02Video ends the demo once both crystals are used. Hint walks the same flags in
 * order.
 */
using System;
using UnityEngine;

public class Loc_11 : LocationBase
{
	public GameObject _PortallEffect;

	[SerializeField]
	private ZoomSwitcher _avtoClickInZoom;

	[SerializeField]
	private Animator _effectAnimator;

	private bool _clickDiaolog = true;

	private void Start()
	{
		base.Start();
		AddTimer(0.05f, delegate
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_11_back");
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_1", 20f, 30f, 0f, 10f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_2", 20f, 30f, 0f, 10f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_3", 20f, 30f, 0f, 10f, 1f);
		});
		if (!Gamepoint.Checked("loc11_id_loc11_first_bbt"))
		{
			AddTimer(0.5f, delegate
			{
				UIController.Instance.UIBBTController.ShowBBT("id_loc11_first_bbt");
			});
			// The flag is set at once, not in the timer, so the bubble is tried only on the first
			// visit. It never appears if the location is left within 0.5 s.
			Gamepoint.Check("loc11_id_loc11_first_bbt");
		}
		// A player who has the piano key from the queen dialogue but has not won the cafe puzzle
		// is sent to Loc_03 after 0.2 s.
		if (Gamepoint.Checked("loc11_dialog_1_Queen_Add_item_key_pianino") && !Gamepoint.Checked("loc10_MG_Cafe_Win"))
		{
			AddTimer(0.2f, delegate
			{
				UIController.Instance.GoTo("Loc_03");
			});
		}
		// Between the cafe win and the demo end, every entry replays the transition effect and
		// bubble, hides the map button and adds Task_07.
		if (Gamepoint.Checked("loc10_MG_Cafe_Win") && !Gamepoint.Checked("loc00_DEMO_END"))
		{
			_effectAnimator.enabled = true;
			_effectAnimator.Play("Loc_11_EffectTransition");
			AddTimer(0.5f, delegate
			{
				UIController.Instance.UIBBTController.ShowBBT("id_loc11_first_2_bbt");
				UIController.Instance.UiButtons.ButtonShowMap(false);
			});
			AddTimer(1f, delegate
			{
				UIController.Instance.UITaskController.AddTask("id_Task_07");
			});
		}
		// The portal is shown only after the second crystal is used and before the demo ends. It
		// is set explicitly in both cases, so the scene's default state does not matter.
		if (Gamepoint.Checked("loc11_zm02_used_Item_cristal_2") && !Gamepoint.Checked("loc00_DEMO_END"))
		{
			_PortallEffect.SetActive(true);
		}
		else
		{
			_PortallEffect.SetActive(false);
		}
		if (!Gamepoint.Checked("loc11_dialog_end_Queen_00"))
		{
			AddTimer(1f, delegate
			{
				StartDialogQ();
			});
		}
		// Once the zoom is enabled and before the first crystal is used, a click on the zoom
		// switcher is simulated so the mirror zoom opens on entry.
		if (!Gamepoint.Checked("loc11_zm02_used_Item_cristal_1") && Gamepoint.Checked("loc11_zoom_enabled"))
		{
			_avtoClickInZoom.OnLeftPointerClick();
		}
	}

	public void StartDialogQ()
	{
		FadeOut("Queen_of_Reflections_0");
		// Player control stays off until the cutscene callback turns it back on.
		UIController.Instance.controlEnabled = false;
		UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc11_Queen_00", delegate
		{
			Gamepoint.Check("loc11_dialog_end_Queen_00");
			UIController.Instance.UIBBTController.ShowBBT("id_loc11_dialog_end_Queen_00");
			UIController.Instance.controlEnabled = true;
		});
	}

	public void BbtGate()
	{
		if (!Gamepoint.Checked("loc11_id_loc11_first_loc_gate_bbt"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc11_first_gate_bbt");
			Gamepoint.Check("loc11_id_loc11_first_loc_gate_bbt");
		}
		else
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc11_gate_bbt");
		}
	}

	public void BbtSpace()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc11_Space_bbt");
	}

	public void BbtMirror()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc11_Mirror_bbt");
	}

	public void BbtStairs()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc11_stairs_bbt");
	}

	public void DialogueQueen_01()
	{
		Gamepoint.Check("loc11_dialog_Queen_CLICK_start");
		FadeOut("queen_hand_02");
		FadeOut("Queen_of_Reflections");
		UIController.Instance.controlEnabled = false;
		UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc11_Queen_01", delegate
		{
		});
	}

	public void DialogueQueen_01Video()
	{
		FadeOut("textile_1");
		AudioManager.Instance.CreateSoundAudioSource("audio/Location_11_cloth_down");
		UIController.Instance.UICutsceneController.StartCutscene("moveLoc11_XelaQueen_1_Wow", delegate
		{
			// The flag is set before reloading Loc_11, so the rerun of Start triggers the
			// automatic zoom click above.
			Gamepoint.Check("loc11_zoom_enabled");
			UIController.Instance.UIBBTController.ShowBBT("id_loc11_Mirror_end");
			UIController.Instance.GoTo("Loc_11");
		});
	}

	public void DialogueQueen_02Video()
	{
		if (Gamepoint.Checked("loc11_zm02_used_Item_cristal_1") && Gamepoint.Checked("loc11_zm02_used_Item_cristal_2"))
		{
			// This flag is set before the cutscene plays, which moves Hint past the
			// "CLICK_VideoQueen_2" step.
			GamepointManager.Instance.Check("loc11_start_moveLoc11_XelaQueen_2_Wow");
			UIController.Instance.UICutsceneController.StartCutscene("moveLoc11_XelaQueen_2_Wow", delegate
			{
				_PortallEffect.SetActive(false);
				// After the cutscene, Loc_11 is made unavailable and the demo-end flag is set.
				// That flag also stops Start's portal and transition branches.
				UIController.Instance.pathfind.MakeLocationUnvaliable("Loc_11");
				GamepointManager.Instance.Check("loc00_DEMO_END");
				UIController.Instance.ScreenFader.FadeOut();
				UIController.Instance.UIDialogsController.ButtonOpenEndDialog();
			});
		}
		else
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc11_zm02_Click_mirror");
		}
	}

	protected override void Hint(object sender, EventArgs e)
	{
		if (Application.loadedLevelName == "Loc_11" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
		{
			// Until the first mirror film has played (it enables the mirror zoom).
			if (!Gamepoint.Checked("loc11_zoom_enabled"))
			{
				UIHintController.Instance.Hint("CLICK_VideoQueen_1");
			}
			else if (Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1") && !Gamepoint.Checked("loc11_zm02_used_Item_cristal_1"))
			{
				UIHintController.Instance.Hint("zn_2");
			}
			else if (Gamepoint.Checked("loc11_zm02_used_Item_cristal_1") && !Gamepoint.Checked("loc11_dialog_Queen_CLICK_start"))
			{
				UIHintController.Instance.Hint("CLICK_DialogueQueen_1");
			}
			else if (Gamepoint.Checked("loc11_dialog_Queen_CLICK_start") && !Gamepoint.Checked("loc11_dialog_1_Queen_Add_item_key_pianino"))
			{
				UIHintController.Instance.Hint("HINT_ITEM_1");
			}
			else if (!Gamepoint.Checked("loc11_zm02_used_Item_cristal_2") && Gamepoint.Checked("loc11_dialog_1_Queen_Add_item_key_pianino"))
			{
				UIHintController.Instance.Hint("zn_2");
			}
			else if (Gamepoint.Checked("loc11_zm02_used_Item_cristal_2") && !Gamepoint.Checked("loc11_start_moveLoc11_XelaQueen_2_Wow"))
			{
				UIHintController.Instance.Hint("CLICK_VideoQueen_2");
			}
			else
			{
				MapHint.HintMap("Loc_11");
			}
		}
	}
}
