/*
 * Runs a location whose puzzle progress lives only in named Gamepoint flags. Start rebuilds the
 * scene from those flags: overlays, ambient audio, the task and harlequin dialogue, and which
 * stage the hidden-object text `_hotext` shows. The public UsedItem handlers each check the item
 * on the cursor, set a flag, consume the item, and move `_hotext` on once both items of a pair are
 * used. The pairs are net and moon to stage 2, watering can and coin to stage 3, and dress and
 * wine to stage 4. The ring leads to WinMGTest, and AddCristallLoc then sends the player to
 * Loc_11. Hint reads the same flags in a fixed order.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class Loc_10 : LocationBase
{
	[SerializeField]
	private HOText _hotext;

	[SerializeField]
	private Animator _animator;

	[SerializeField]
	private Animator _effectAnimator;

	private void Start()
	{
		// When the scene is rebuilt after the candles were lit, the darkness objects are
		// deactivated here. UsedItemCanLight only turns off their SpriteRenderers, so both paths
		// hide them.
		if (Gamepoint.Checked("loc10_used_Item_canLight"))
		{
			GetChild("back_dark1").SetActive(false);
			GetChild("back_dark2").SetActive(false);
			GetChild("back_dark3").SetActive(false);
		}
		if (Gamepoint.Checked("loc10_used_Item_net"))
		{
			GetChild("PSBugs").SetActive(false);
		}
		base.Start();
		AddTimer(0.05f, delegate
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_10_back");
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_owl", 20f, 30f, 0f, 10f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_water", 20f, 30f, 0f, 10f, 1f);
			// AddCristallLoc sets this flag. Entering again after that unlocks Loc_11 and moves
			// there at once, with the ambient sources already created.
			if (Gamepoint.Checked("loc10_MG_Cafe_add_Item_cristal_2"))
			{
				UIController.Instance.pathfind.MakeLocationAvaliable("Loc_11");
				UIController.Instance.GoTo("Loc_11");
			}
		});
		// The flag is set inside the timer, so leaving within the first second means the task is
		// offered again on the next visit.
		if (!Gamepoint.Checked("loc10_start_Task_05"))
		{
			AddTimer(1f, delegate
			{
				UIController.Instance.UITaskController.AddTask("id_Task_05");
				Gamepoint.Check("loc10_start_Task_05");
			});
		}
		// The harlequin dialogue replays on every entry until Loc_10_dialog.AddBasket sets this
		// flag.
		if (!Gamepoint.Checked("loc10_ADD_item_zt_FullBasket"))
		{
			AddTimer(1f, delegate
			{
				Dialog_harlequin();
			});
		}
		// Exactly one branch of this else-if chain restores a stage. Within each pair the items
		// can be used in either order, and the found style marks whichever one is already done.
		// For example, if the net is used but the moon is not, the second branch shows stage 1
		// with "lo10_bugs" marked. Once both are done, the next branch matches instead.
		if (Gamepoint.Checked("loc10_used_Item_fullBasket") && !Gamepoint.Checked("loc10_used_Item_canLight"))
		{
			_hotext.gameObject.SetActive(true);
			// The stage is assigned 0.2 s after the object is activated, not in the same frame.
			AddTimer(0.2f, delegate
			{
				_hotext.CurrentStage = _hotext.GetStage(0);
			});
		}
		else if (Gamepoint.Checked("loc10_used_Item_canLight") && (!Gamepoint.Checked("loc10_used_Item_net") || !Gamepoint.Checked("loc10_used_Item_moon")))
		{
			_hotext.gameObject.SetActive(true);
			AddTimer(0.2f, delegate
			{
				_hotext.CurrentStage = _hotext.GetStage(1);
				if (Gamepoint.Checked("loc10_used_Item_net"))
				{
					UIController.Instance.UIHOTextController.SetFoundStyle("lo10_bugs");
				}
				else if (Gamepoint.Checked("loc10_used_Item_moon"))
				{
					UIController.Instance.UIHOTextController.SetFoundStyle("lo10_dried");
				}
			});
		}
		else if (Gamepoint.Checked("loc10_used_Item_net") && Gamepoint.Checked("loc10_used_Item_moon") && (!Gamepoint.Checked("loc10_used_Item_coin") || !Gamepoint.Checked("loc10_used_Item_dried")))
		{
			_hotext.gameObject.SetActive(true);
			AddTimer(0.2f, delegate
			{
				_hotext.CurrentStage = _hotext.GetStage(2);
				if (Gamepoint.Checked("loc10_used_Item_coin"))
				{
					UIController.Instance.UIHOTextController.SetFoundStyle("lo10_music");
				}
				else if (Gamepoint.Checked("loc10_used_Item_dried"))
				{
					UIController.Instance.UIHOTextController.SetFoundStyle("lo10_flowers");
				}
			});
		}
		else if (Gamepoint.Checked("loc10_used_Item_coin") && Gamepoint.Checked("loc10_used_Item_dried") && (!Gamepoint.Checked("loc10_used_Item_dress") || !Gamepoint.Checked("loc10_used_Item_wine")))
		{
			_hotext.gameObject.SetActive(true);
			AddTimer(0.2f, delegate
			{
				_hotext.CurrentStage = _hotext.GetStage(3);
				if (Gamepoint.Checked("loc10_used_Item_dress"))
				{
					UIController.Instance.UIHOTextController.SetFoundStyle("lo10_dress");
				}
				else if (Gamepoint.Checked("loc10_used_Item_wine"))
				{
					UIController.Instance.UIHOTextController.SetFoundStyle("lo10_wine");
				}
			});
		}
		else if (Gamepoint.Checked("loc10_used_Item_dress") && Gamepoint.Checked("loc10_used_Item_wine") && !Gamepoint.Checked("loc10_used_Item_ring"))
		{
			_hotext.gameObject.SetActive(true);
			AddTimer(0.2f, delegate
			{
				_hotext.CurrentStage = _hotext.GetStage(4);
			});
		}
		else if (Gamepoint.Checked("loc10_used_Item_ring") && !Gamepoint.Checked("loc10_MG_Cafe_Win"))
		{
			WinMGTest();
		}
		AddTimer(0.05f, delegate
		{
			// This repeats what UsedItemCoin does, so the coin track and the -80 MusicVolume
			// setting are restored on every entry. Exit puts the mixer parameter back.
			if (Gamepoint.Checked("loc10_used_Item_coin"))
			{
				AudioManager.Instance.CreateRepeatableAudioSource("audio/music/stranded_dreamscapes_2_1", 0f, 1f);
				AudioManager.Instance.audioMixer.SetFloat("MusicVolume", -80f);
			}
		});
		_animator.enabled = true;
	}

	public void Exit()
	{
		// Tweens the mixer parameter from the -80 set by the coin path back to the profile's
		// music_volume over 1 second.
		AudioManager.Instance.audioMixer.DOSetFloat("MusicVolume", ProfileManager.Instance.CurrentProfile.music_volume, 1f);
	}

	public void Dialog_harlequin()
	{
		ClickDialog();
	}

	public void ClickDialog()
	{
		// The harlequins are hidden for the cutscene and faded back in only by its completion
		// callback.
		FadeOut("harlequins");
		UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc10_harlequin_01", delegate
		{
			FadeIn("harlequins");
		});
	}

	public void UsedItemFullBasket()
	{
		// Every UsedItem handler follows this pattern. With the right item on the cursor, it sets
		// the flag and destroys the picked object. Otherwise it shows a hint bubble, but only
		// while the step is unfinished, so clicks after completion do nothing.
		if (CursorItem("Item_fullBasket"))
		{
			Gamepoint.Check("loc10_used_Item_fullBasket");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			FadeIn("Item_Moon_dark");
			FadeIn("item_coin_light");
			FadeIn("item_dress_darkL");
			_hotext.gameObject.SetActive(true);
			// The stage is set immediately here, whereas Start sets it after a 0.2 s delay.
			_hotext.CurrentStage = _hotext.GetStage(0);
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_10_use_item_basket");
		}
		else if (!Gamepoint.Checked("loc10_used_Item_fullBasket"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_use_Item_fullBasket");
		}
	}

	public void UsedItemCanLight()
	{
		if (CursorItem("item_lighter_dark"))
		{
			Gamepoint.Check("loc10_used_Item_canLight");
			// Only the renderers are disabled here. On later entries Start deactivates these same
			// objects instead.
			GetChild("back_dark1").GetComponent<SpriteRenderer>().enabled = false;
			GetChild("back_dark2").GetComponent<SpriteRenderer>().enabled = false;
			GetChild("back_dark3").GetComponent<SpriteRenderer>().enabled = false;
			AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_lit_candles");
			_animator.Play("Loc_10_LightOn");
			FadeIn("Item_Moon_Light");
			FadeIn("Xela_character1");
			FadeOut("item_dress_darkL");
			FadeIn("item_dress_dark");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			// Stage 1 appears 4 s later, while the Loc_10_LightOn animation started above is
			// playing.
			AddTimer(4f, delegate
			{
				_hotext.CurrentStage = _hotext.GetStage(1);
			});
		}
		else if (!Gamepoint.Checked("loc10_used_Item_canLight"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_used_Item_canLight");
		}
	}

	public void UsedItemNet()
	{
		UnityEngine.Debug.Log("item_net");
		if (CursorItem("item_net"))
		{
			UnityEngine.Debug.Log("item_net11");
			FadeIn("Ryan_Mask_Light", 1f);
			// This stops the bug particles in the live scene. On reload, Start deactivates PSBugs
			// instead.
			GetChild("PSBugs").GetComponent<ParticleSystem>().Stop();
			Gamepoint.Check("loc10_used_Item_net");
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_bugs");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			// Net and moon form a pair: whichever of the two is used second advances the text to
			// stage 2.
			if (Gamepoint.Checked("loc10_used_Item_moon"))
			{
				_hotext.CurrentStage = _hotext.GetStage(2);
			}
		}
		else if (!Gamepoint.Checked("loc10_used_Item_net"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_item_net");
		}
	}

	public void UsedItemMoon()
	{
		if (CursorItem("Item_Moon_Light"))
		{
			Gamepoint.Check("loc10_used_Item_moon");
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_dried");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			FadeIn("moon");
			// The mirror of UsedItemNet's check, so using the moon second also reaches stage 2.
			if (Gamepoint.Checked("loc10_used_Item_net"))
			{
				_hotext.CurrentStage = _hotext.GetStage(2);
			}
		}
		else if (!Gamepoint.Checked("loc10_used_Item_moon"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_moon");
		}
	}

	public void UsedItemDried()
	{
		UnityEngine.Debug.Log("item_watering_can");
		if (CursorItem("item_watering_can"))
		{
			UnityEngine.Debug.Log("item_watering_can11");
			FadeIn("Item_Flovers_Light");
			Gamepoint.Check("loc10_used_Item_dried");
			AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_use_flowers");
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_flowers");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			// The watering can and coin form a pair; using the second of them shows stage 3.
			if (Gamepoint.Checked("loc10_used_Item_coin"))
			{
				_hotext.CurrentStage = _hotext.GetStage(3);
			}
		}
		else if (!Gamepoint.Checked("loc10_used_Item_dried"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_watering_can");
		}
	}

	public void UsedItemCoin()
	{
		UnityEngine.Debug.Log("item_coin");
		if (CursorItem("item_coin_light"))
		{
			UnityEngine.Debug.Log("item_coin11");
			FadeIn("lights_machine");
			Gamepoint.Check("loc10_used_Item_coin");
			AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_use_plate");
			// These are the same two calls as in Start, so the music state after using the coin
			// matches the state after a reload.
			AudioManager.Instance.CreateRepeatableAudioSource("audio/music/stranded_dreamscapes_2_1", 0f, 1f);
			AudioManager.Instance.audioMixer.SetFloat("MusicVolume", -80f);
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_music");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			if (Gamepoint.Checked("loc10_used_Item_dried"))
			{
				_hotext.CurrentStage = _hotext.GetStage(3);
			}
		}
		else if (!Gamepoint.Checked("loc10_used_Item_coin"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_coin");
		}
	}

	public void UsedItemDress()
	{
		UnityEngine.Debug.Log("item_dress_dark");
		if (CursorItem("item_dress_dark"))
		{
			UnityEngine.Debug.Log("item_dress_dark11");
			FadeIn("Alex_dress");
			Gamepoint.Check("loc10_used_Item_dress");
			AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_use_dress");
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_dress");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			// Using the dress second shows stage 4 at once. Using the wine second delays it by 3
			// s.
			if (Gamepoint.Checked("loc10_used_Item_wine"))
			{
				_hotext.CurrentStage = _hotext.GetStage(4);
			}
		}
		else if (!Gamepoint.Checked("loc10_used_Item_dress"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_dress_dark");
		}
	}

	public void UsedItemWine()
	{
		UnityEngine.Debug.Log("item_wine_dark");
		if (CursorItem("item_wine_dark"))
		{
			UnityEngine.Debug.Log("item_wine_dark11");
			AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_use_wine");
			_animator.Play("Loc_10_Wine");
			Gamepoint.Check("loc10_used_Item_wine");
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_wine");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			if (Gamepoint.Checked("loc10_used_Item_dress"))
			{
				// Stage 4 waits 3 s while the Loc_10_Wine animation plays.
				AddTimer(3f, delegate
				{
					_hotext.CurrentStage = _hotext.GetStage(4);
				});
			}
		}
		else if (!Gamepoint.Checked("loc10_used_Item_wine"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_wine_dark");
		}
	}

	public void UsedItemRing()
	{
		UnityEngine.Debug.Log("item_ring_dark");
		if (CursorItem("item_ring_dark"))
		{
			UnityEngine.Debug.Log("item_ring_dark11");
			FadeIn("item_ringbox");
			FadeOut("back_dark");
			FadeOut("light_out_of_door");
			GetChild("PSMagic").SetActive(true);
			GetChild("PSMagic_late").SetActive(true);
			AddTimer(1f, delegate
			{
				FadeIn("Alex_character1", 1f);
				FadeIn("Alex_dress");
			});
			AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_final");
			Gamepoint.Check("loc10_used_Item_ring");
			UIController.Instance.UIHOTextController.SetFoundStyle("lo10_marry");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			// The hidden-object text panel is closed and the inventory shown, since the stage
			// sequence ends with the ring.
			UIController.Instance.UIHOTextController.gameObject.SetActive(false);
			UIController.Instance.UIInventoryController.gameObject.SetActive(true);
			// The win comes 3 s later. If the scene is left first, Start's ring branch completes
			// it on the next entry.
			AddTimer(3f, delegate
			{
				WinMGTest();
			});
		}
		else if (!Gamepoint.Checked("loc10_used_Item_ring"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_HO_use_ring");
		}
	}

	/// <summary>
	/// Opens the birdcage, swaps the crystal visuals and records the win flag, which BbtCristall
	/// and the hint chain check.
	/// </summary>
	public void WinMGTest()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_MG_Cafe_OpenBirdcage_Item_cristal");
		FadeIn("Open_Birdcage");
		FadeOut("items_Cristall");
		FadeIn("Cristall_down");
		FadeOut("Close_Birdcage");
		Gamepoint.Check("loc10_MG_Cafe_Win");
		AudioManager.Instance.CreateSoundAudioSource("audio/loc_10_cage_opens");
	}

	public void AddCristallLoc()
	{
		// The flag is set before the delays, so if the transition is cut short, Start still jumps
		// to Loc_11 on the next entry. Player control is switched off and not restored in this
		// class.
		Gamepoint.Check("loc10_MG_Cafe_add_Item_cristal_2");
		UIController.Instance.controlEnabled = false;
		// The effect starts at 1.5 s and the move to Loc_11 happens at 2.5 s, so the effect runs
		// for 1 s first.
		AddTimer(1.5f, delegate
		{
			_effectAnimator.enabled = true;
			_effectAnimator.Play("Loc_10_EffectTransition");
		});
		AddTimer(2.5f, delegate
		{
			UIController.Instance.pathfind.MakeLocationAvaliable("Loc_11");
			UIController.Instance.GoTo("Loc_11");
		});
	}

	public void BbtCristall()
	{
		// Before the win, clicking the crystal gives a bubble. After the win it does nothing.
		if (!Gamepoint.Checked("loc10_MG_Cafe_Win"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc10_MG_Cafe_Click_Item_cristal");
		}
	}

	public void BBT_Click_man()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_Click_man");
	}

	public void BBT_Click_female()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_Click_female");
	}

	public void BBT_Click_waiter()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_Click_waiter");
	}

	public void BBT_Click_machine()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_Click_machine");
	}

	public void BBT_Click_candles()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_Click_candles");
	}

	public void BBT_Click_flowers()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc10_Click_flowers");
	}

	protected override void Hint(object sender, EventArgs e)
	{
		// Hints are given only while Loc_10 is the loaded scene and no zoom is open.
		if (Application.loadedLevelName == "Loc_10" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
		{
			// The first unfinished step in a fixed order gets the hint. This order asks for the
			// net before the moon and the watering can before the coin, even though the handlers
			// accept either order. For example, with the candles lit but no net used, the net is
			// hinted. When every step is done, the map hint is shown.
			if (!Gamepoint.Checked("loc10_ADD_item_zt_FullBasket"))
			{
				UIHintController.Instance.Hint("HINT_ITEM_1");
			}
			else if (Gamepoint.Checked("loc10_ZT_bigBasket_add_item_FullBasket") && !Gamepoint.Checked("loc10_used_Item_fullBasket"))
			{
				UIHintController.Instance.HintInventory("Item_fullBasket", "USE_GO_MG");
			}
			else if (Gamepoint.Checked("loc10_used_Item_fullBasket") && !Gamepoint.Checked("loc10_used_Item_canLight"))
			{
				UIHintController.Instance.Hint("item_lighter_dark", "USE_item_lighter_dark_1");
			}
			else if (Gamepoint.Checked("loc10_used_Item_canLight") && !Gamepoint.Checked("loc10_used_Item_net"))
			{
				UIHintController.Instance.Hint("item_net", "USE_item_net");
			}
			else if (Gamepoint.Checked("loc10_used_Item_net") && !Gamepoint.Checked("loc10_used_Item_moon"))
			{
				UIHintController.Instance.Hint("Item_Moon_Light", "USE_item_moon");
			}
			else if (Gamepoint.Checked("loc10_used_Item_moon") && !Gamepoint.Checked("loc10_used_Item_dried"))
			{
				UIHintController.Instance.Hint("item_watering_can", "USE_item_watering_can");
			}
			else if (Gamepoint.Checked("loc10_used_Item_dried") && !Gamepoint.Checked("loc10_used_Item_coin"))
			{
				UIHintController.Instance.Hint("item_coin_light", "USE_item_coin");
			}
			else if (Gamepoint.Checked("loc10_used_Item_coin") && !Gamepoint.Checked("loc10_used_Item_dress"))
			{
				UIHintController.Instance.Hint("item_dress_dark", "USE_item_dress_dark");
			}
			else if (Gamepoint.Checked("loc10_used_Item_dress") && !Gamepoint.Checked("loc10_used_Item_wine"))
			{
				UIHintController.Instance.Hint("item_wine_dark", "USE_item_wine_dark");
			}
			else if (Gamepoint.Checked("loc10_used_Item_dress") && Gamepoint.Checked("loc10_used_Item_wine") && !Gamepoint.Checked("loc10_used_Item_ring"))
			{
				UIHintController.Instance.Hint("item_ring_dark", "USE_item_ring_dark");
			}
			else if (Gamepoint.Checked("loc10_MG_Cafe_Win") && !Gamepoint.Checked("loc10_MG_Cafe_add_Item_cristal_2"))
			{
				UIHintController.Instance.Hint("ITEM_cristall");
			}
			else
			{
				MapHint.HintMap("Loc_10");
			}
		}
	}
}
