/*
 * Sets up the second location's main scene and handles its scene events. Start runs looping
 * ambience and a one-time cap reward on a 0.05 s timer. It then reads named flags (set with
 * Gamepoint.Check, read with Gamepoint.Checked) to decide the intro BBT, tutorial steps 10 and 13,
 * whether the hidden-object particles show, and whether Xela animates. Hint walks an ordered chain
 * of those flags and highlights the target of the first pending step. The drawer zoom calls
 * SwitchHoParticlesActive on this component after the sun lock is used.
 */
using UnityEngine;

public class Loc_02 : LocationBase
{
	/// <summary>
	/// Shown only while the hidden-object scene is unlocked but not yet won; see the flag test near
	/// the end of Start.
	/// </summary>
	[SerializeField]
	private GameObject	_hoParticles;
	
	[SerializeField]
	private Animator	_animatorXela;
	
	[SerializeField]
	private SpriteRenderer	_last;
	
	private void Start()
	{
		base.Start();
		
		// The queued block runs 0.05 s after Start, so the reward check inside it follows all of
		// the synchronous setup below.
		AddTimer(0.05f, () =>
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_02_back", 0f, 0f, 0f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_squeak", 20f, 30f, 0f, 10f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20f, 30f, 0f, 10f, 1f);
			
			// The cap is granted only while the win flag is set and the flag named for this item's
			// reward is still unset.
			if (Gamepoint.Checked("loc02_HO_01_WIN") && !Gamepoint.Checked("AddingItemAfterHoMg_Item_harlequin_cap"))
			{
				AddingItemAfterHoMg("Item_harlequin_cap", "loc02_HO_WIN_Add_Item_harlequin_cap");
				SwitchHoParticlesActive(false);
			}
		});
		
		// The flag is set at once, not when the timer fires, so the intro BBT is queued on the
		// first visit only, even if the scene is left within 0.5 s.
		if (!Gamepoint.Checked("loc02_start_bbt"))
		{
			AddTimer(0.5f, () => UIController.Instance.UIBBTController.ShowBBT("id_loc02_start_bbt"));
			Gamepoint.Check("loc02_start_bbt");
		}
		
		// Both tutorial checks need the profile's tutorial field to equal 1. Step 10 follows step
		// 9, and step 13 follows the sun lock being used in the drawer zoom.
		if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && Gamepoint.Checked("tutorial_step09") && !Gamepoint.Checked("tutorial_step10"))
		{
			UIController.Instance.UITutorial.StartTutorialStep(10);
		}
		
		if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && Gamepoint.Checked("loc02_zm01_used_Item_SunLock") && !Gamepoint.Checked("tutorial_step13"))
		{
			UIController.Instance.UITutorial.StartTutorialStep(13);
		}
		
		// Example: sun lock used and no win turns the particles on; any other combination turns
		// them off.
		if (Gamepoint.Checked("loc02_zm01_used_Item_SunLock") && !Gamepoint.Checked("loc02_HO_01_WIN"))
		{
			SwitchHoParticlesActive(true);
		}else
		{
			SwitchHoParticlesActive(false);
		}
		
		// Xela's idle animation plays until the mirror zoom sets its click flag; from then on the
		// animator is disabled on each load.
		if (!Gamepoint.Checked("loc02_zm02_Click_WowMirror"))
		{
			_animatorXela.enabled = true;
			_animatorXela.Play("Loc_02_Xela");
		}else
		{
			_animatorXela.enabled = false;
		}
	}
	
	public void StartTutorHO()
	{
		if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && Gamepoint.Checked("loc02_zm01_used_Item_SunLock") && !Gamepoint.Checked("tutorial_step13"))
		{
			UIController.Instance.UITutorial.StartTutorialStep(13);
		}
	}
	
	public void FinishTutorHO()
	{
		if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && Gamepoint.Checked("loc02_zm01_used_Item_SunLock") && !Gamepoint.Checked("tutorial_step13"))
		{
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
		}
	}
	
	public void OnCloseZm02()
	{
	}
	
	/// <summary>
	/// Called with no argument, this hides the particles, since the parameter defaults to false.
	/// </summary>
	public void SwitchHoParticlesActive(bool active = false)
	{
		if (active)
		{
			_hoParticles.SetActive(true);
		}else
		{
			_hoParticles.SetActive(false);
		}
	}
	
	/// <summary>
	/// Marks the hidden-object scene as won and its cap reward as given, and opens the cap's item
	/// dialog, all without playing the scene.
	/// </summary>
	public void TestHO()
	{
		UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_harlequin_cap", null);
		Gamepoint.Check("loc02_HO_WIN_Add_Item_harlequin_cap");
		Gamepoint.Check("loc02_HO_01_WIN");
	}

	public void TutorEnd()
	{
		UIController.Instance.UITutorial.EndCurrentTutorialStep();
	}

	public void BbtDor()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_BBT_Dor");
	}
	
	public void BbtBook()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_BBT_Book");
	}
	
	public void BbtArmchair()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_BBT_Armchair");
	}
	
	/// <summary>
	/// The base handler runs first. Location hints follow only when Loc_02 is the loaded level and
	/// no zoom is open. Branches are tested in order and the first match wins. Example: with the
	/// mirror clicked, the powder box unused, the cap unused and the door handle not taken,
	/// branches two and three fail and the fourth gives zn_02.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint(sender, e);
		if(Application.loadedLevelName == "Loc_02" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
		{
			if (!Gamepoint.Checked("loc02_zm02_Click_WowMirror"))
			{
				UIHintController.Instance.Hint("zn_02");
			}else if (Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap")&&
				Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1")&&
				!Gamepoint.Checked("loc02_Dialog_BBT_End_Add_Item_door_handle"))
			{
				UIHintController.Instance.Hint("HINT_ITEM_1");
			}else if (Gamepoint.Checked("loc02_Dialog_BBT_End_Add_Item_door_handle")&&
				!Gamepoint.Checked("loc02_Dialog_Add_Item_map"))
			{
				UIHintController.Instance.Hint("HINT_ITEM_2");
			}else if (Gamepoint.Checked("loc02_zm02_Click_WowMirror")&&
				!Gamepoint.Checked("loc02_zm01_used_Item_PowderBox"))
			{
				UIHintController.Instance.Hint("zn_02");
			}else if (Gamepoint.Checked("loc02_zm01_used_Item_PowderBox") &&
				!Gamepoint.Checked("loc02_zm01_add_Item_CasketPart"))
			{
				UIHintController.Instance.Hint("zn_01");
			}else if (!Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1") &&
				!Gamepoint.Checked("loc02_zm01_used_Item_SunLock"))
			{
				UIHintController.Instance.Hint("zn_01");
			}else if (!Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1") &&
				Gamepoint.Checked("loc02_HO_01_WIN"))
			{
				UIHintController.Instance.Hint("zn_01_02");
			}else if (Gamepoint.Checked("loc02_zm01_add_Item_CasketPart") &&
				!Gamepoint.Checked("loc02_zm01_used_Item_CascetPart"))
			{
				UIHintController.Instance.Hint("zn_03_2");
			}else if (Gamepoint.Checked("loc02_zm01_used_Item_CascetPart") &&
				!Gamepoint.Checked("loc02_zm03_win_Case"))
			{
				UIHintController.Instance.Hint("zn_03_2");
			}else if (Gamepoint.Checked("loc02_zm03_win_Case") &&
				!Gamepoint.Checked("loc02_zm03_used_Item_SunLock"))
			{
				UIHintController.Instance.Hint("zn_03_2");
			}else if (Gamepoint.Checked("loc02_zm03_used_Item_SunLock") &&
				!Gamepoint.Checked("loc02_zm01_used_Item_SunLock"))
			{
				UIHintController.Instance.Hint("zn_01");
			}else if (Gamepoint.Checked("loc02_zm01_used_Item_SunLock") &&
				!Gamepoint.Checked("loc02_HO_01_WIN"))
			{
				UIHintController.Instance.Hint("GO_HO");
			}else if (Gamepoint.Checked("loc02_HO_01_WIN") && 
				!Gamepoint.Checked("loc02_HO_WIN_Add_Item_harlequin_cap"))
			{
				UIHintController.Instance.Hint("HINT_HO_ITEM_1");
			}else if (Gamepoint.Checked("loc02_HO_01_WIN") &&
				!Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap"))
			{
				UIHintController.Instance.Hint("zn_01");
			}else if (Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap") && 
				!Gamepoint.Checked("loc02_zm03_add_Item_PianoKeys"))
			{
				UIHintController.Instance.Hint("zn_03_2");
			}else if (Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap") && 
				!Gamepoint.Checked("loc02_zm04_Click_Handle"))
			{
				UIHintController.Instance.Hint("zn_04_0");
			}
			else
			{
				// Reached when none of the listed steps is pending, so the hint points to the map.
				MapHint.HintMap("Loc_02");
			}
		}
	}
}
