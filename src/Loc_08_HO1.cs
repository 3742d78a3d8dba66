/*
 * The hidden-object screen script. Its public handlers are wired to clickable objects: each
 * combines the held inventory item with a scene object, swaps visuals with FadeOut and FadeIn, and
 * records progress as named checkpoints in GamepointManager. Most handlers follow one pattern. If
 * the held item matches, the change runs once, guarded by its checkpoint, and the held item is
 * destroyed; otherwise ShowBBT shows a bubble. Bells and pictures are multi-part steps whose
 * completion HatCheck and PicCheck detect, and Hint walks checkpoints in a fixed order to
 * highlight the next unfinished zone.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Loc_08_HO1 : HODefault {
	/// <summary>
	/// IvyCut deactivates this scene object once the pruner is used.
	/// </summary>
	[SerializeField] private GameObject cutting_ivy;

	/// <summary>
	/// Hint passes these zones to UIHintController.HintHO for the step it picks. _flagZone and
	/// _posterZone are single transforms; the others are lists.
	/// </summary>
	[SerializeField] private List<Transform> _prunerPartsZone;
	[SerializeField] private List<Transform> _prunerZone;
	[SerializeField] private List<Transform> _phoneZone;
	[SerializeField] private List<Transform> _helmetZone;
	[SerializeField] private Transform _flagZone;
	[SerializeField] private List<Transform> _plateZone;
	[SerializeField] private List<Transform> _cameraZone;
	[SerializeField] private List<Transform> _catZone;
	[SerializeField] private List<Transform> _carZone;
	[SerializeField] private List<Transform> _vaseZone;
	[SerializeField] private List<Transform> _bell1Zone;
	[SerializeField] private List<Transform> _bell2Zone;
	[SerializeField] private List<Transform> _bell3Zone;
	[SerializeField] private List<Transform> _magnetZone;
	[SerializeField] private Transform _posterZone;
	[SerializeField] private List<Transform> _safeZone;
	[SerializeField] private List<Transform> _elefZone;
	[SerializeField] private List<Transform> _ancorZone;

	/// <summary>
	/// The loc08_ho01_pruner checkpoint makes this a one-shot step: if it is already set, the
	/// matching item stays held and nothing happens. Otherwise the held item is destroyed and
	/// 1_pruner2 is swapped for an object named Pruner, which is the name IvyCut checks for on the
	/// cursor.
	/// </summary>
	public void PrunerCombined () {
		if (CursorItem ("1_pruner1")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_pruner")) {
				GamepointManager.Instance.Check ("loc08_ho01_pruner");
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
				FadeOut ("1_pruner2", 0.5f);
				FadeIn ("Pruner", 0.5f);
			}
		} else {
			// This bubble is shown whenever the cursor check fails.
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_pruner");
		}
	}

	public void IvyCut () {
		if (CursorItem ("Pruner")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_ivy_cut")) {
				GamepointManager.Instance.Check ("loc08_ho01_ivy_cut");
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
				// The object is deactivated rather than faded, so the ivy disappears at once.
				cutting_ivy.SetActive (false);
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_pruner_cut");
		}
	}

	/// <summary>
	/// There is no item check or checkpoint guard, so every call sets the checkpoint again and
	/// replays the fades and the sound.
	/// </summary>
	public void FlagAway () {
		GamepointManager.Instance.Check ("loc08_ho01_flag_away");
		FadeOut ("flag1", 0.5f);
		FadeIn ("flag_down", 0.5f);
		AudioManager.Instance.CreateSoundAudioSource("audio/click_flag", 0.8f, false); 
	}

	public void PhoneCombined () {
		if (CursorItem ("phone_tube")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_phone_combined")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_tube_phone", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_phone_combined");
				FadeOut ("clock_part_00", 0.5f);
				FadeIn ("ITEM_spring", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			// A failed combine shows the anchor bubble, and Hint highlights _ancorZone while
			// loc08_ho01_phone_combined is unset.
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_anchor");
		}
	}

	public void HelmetCombined () {
		if (CursorItem ("glass")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_helmet_combined")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_glass_helmet", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_helmet_combined");
				FadeOut ("helmet", 0.5f);
				FadeIn ("ITEM_diving_helmet", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_helmet");
		}
	}

	public void PlateCombined () {
		// The name plate_part2 is used both as the cursor item and as a scene object, so both
		// halves fade out before the whole plate appears.
		if (CursorItem ("plate_part2")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_plate_combined")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_plate_half", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_plate_combined");
				FadeOut ("plate_part2", 0.5f);
				FadeOut ("plate_part1", 0.5f);
				FadeIn ("ITEM_plate", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_plate");
		}
	}

	public void CameraCombined () {
		if (CursorItem ("lens")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_camera_combined")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_lense_camera", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_camera_combined");
				FadeOut ("cam", 0.5f);
				FadeOut ("lense", 0.5f);
				FadeIn ("ITEM_camera", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_camera");
		}
	}

	public void CatCombined () {
		if (CursorItem ("cat_head")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_cat_combined")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_cat_head", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_cat_combined");
				FadeOut ("cat_head", 0.5f);
				FadeOut ("cat_body", 0.5f);
				FadeIn ("ITEM_cat", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_cat_head");
		}
	}

	public void CarCombined () {
		if (CursorItem ("wheel")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_car_combined")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_wheel_car", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_car_combined");
				FadeOut ("wheel", 0.5f);
				FadeOut ("car_body", 0.5f);
				FadeIn ("ITEM_car", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_car");
		}
	}

	public void VaseBroken () {
		// Both the hammer and the vase are faded out, and two objects come in: ITEM_owl and
		// broken_vase.
		if (CursorItem ("hammer")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_vase_broken")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_hammer_vase", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_vase_broken");
				FadeOut ("hammer", 0.5f);
				FadeOut ("vase", 0.5f);
				FadeIn ("ITEM_owl", 0.5f);
				FadeIn ("broken_vase", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_hammer");
		}
	}

	/// <summary>
	/// Each bell has its own checkpoint, so the bells can be placed in any order. HatCheck runs
	/// after every bell branch, even when that bell was already placed, and acts only once all
	/// three checkpoints are set. For example, placing bell2, then bell3, then bell1 triggers the
	/// harlequin swap on the third call.
	/// </summary>
	public void BellPlaced () {
		if (CursorItem ("bell1")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_bell_1_placed")) {
				GamepointManager.Instance.Check ("loc08_ho01_bell_1_placed");
				// A fade time of 0 hides the bell object at once, while its placed version fades
				// in over 0.5 s.
				FadeOut ("bell1", 0f);
				FadeIn ("bell1_place", 0.5f);
			}
			HatCheck ();
		} else if (CursorItem ("bell2")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_bell_2_placed")) {
				GamepointManager.Instance.Check ("loc08_ho01_bell_2_placed");
				FadeOut ("bell2", 0f);
				FadeIn ("bell2_place", 0.5f);
			}
			HatCheck ();
		} else if (CursorItem ("bell3")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_bell_3_placed")) {
				GamepointManager.Instance.Check ("loc08_ho01_bell_3_placed");
				FadeOut ("bell3", 0f);
				FadeIn ("bell3_place", 0.5f);
			}
			HatCheck ();
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_bell");
		}
	}
	/// <summary>
	/// This only shows a bubble and changes no state.
	/// </summary>
	public void BbtMaska () {
		UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_mask");
	}
	

	/// <summary>
	/// The harlequin hand swap runs once, because loc08_ho01_hat_combined is set after the swap and
	/// blocks any repeat.
	/// </summary>
	private void HatCheck () {
		// On every call the held item is passed through Drop(null), instead of the DestroyItem
		// call that the other handlers use.
		DellCurItems ();
		if (GamepointManager.Instance.Checked ("loc08_ho01_bell_1_placed") && 
		    GamepointManager.Instance.Checked ("loc08_ho01_bell_2_placed") &&
		    GamepointManager.Instance.Checked ("loc08_ho01_bell_3_placed") &&
		    !GamepointManager.Instance.Checked ("loc08_ho01_hat_combined")) {
			AudioManager.Instance.CreateSoundAudioSource("audio/use_bells_harlequin", 0.8f, false); 
			FadeOut ("hand_01_1_harlequin", 0.5f);
			FadeOut ("hand_02_1_harlequin", 0.5f);
			FadeIn ("hand_01_2_harlequin", 0.5f);
			FadeIn ("hand_02_2_harlequin", 0.5f);
			GamepointManager.Instance.Check ("loc08_ho01_hat_combined");
		}
	}

	private void DellCurItems () {
		UIController.Instance.UIInventoryController.CurrentPickedObject.Drop (null);
	}

	/// <summary>
	/// Each picture's own checkpoint counts its click once and fades the picture out. PicCheck then
	/// tests whether all three have been clicked.
	/// </summary>
	public void Pic1Click () {
		if (!GamepointManager.Instance.Checked ("loc08_ho01_pic_1_clicked")) {
			GamepointManager.Instance.Check ("loc08_ho01_pic_1_clicked");
			FadeOut ("pic1", 0.5f);
			PicCheck ();
		}
	}

	public void Pic2Click () {
		if (!GamepointManager.Instance.Checked ("loc08_ho01_pic_2_clicked")) {
			GamepointManager.Instance.Check ("loc08_ho01_pic_2_clicked");
			FadeOut ("pic2", 0.5f);
			PicCheck ();
		}
	}
	
	public void Pic3Click () {
		if (!GamepointManager.Instance.Checked ("loc08_ho01_pic_3_clicked")) {
			GamepointManager.Instance.Check ("loc08_ho01_pic_3_clicked");
			FadeOut ("pic3", 0.5f);
			PicCheck ();
		}
	}

	/// <summary>
	/// Once all three pictures are clicked, this only records loc08_ho01_magnet_showed and plays a
	/// sound; nothing is faded here.
	/// </summary>
	private void PicCheck () {
		if (GamepointManager.Instance.Checked ("loc08_ho01_pic_1_clicked") && 
			GamepointManager.Instance.Checked ("loc08_ho01_pic_2_clicked") &&
			GamepointManager.Instance.Checked ("loc08_ho01_pic_3_clicked") &&
			!GamepointManager.Instance.Checked ("loc08_ho01_magnet_showed")) {
			AudioManager.Instance.CreateSoundAudioSource("audio/click_postcard", 0.8f, false); 
			GamepointManager.Instance.Check ("loc08_ho01_magnet_showed");
		}
	}

	/// <summary>
	/// The checkpoint guard makes the poster break only on the first click.
	/// </summary>
	public void PosterClick () {
		if (!GamepointManager.Instance.Checked ("loc08_ho01_poster_clicked")) {
			AudioManager.Instance.CreateSoundAudioSource("audio/click_poster", 0.8f, false); 
			GamepointManager.Instance.Check ("loc08_ho01_poster_clicked");
			FadeOut ("poster", 0.5f);
			FadeIn ("broken_poster", 0.5f);
		}
	}

	/// <summary>
	/// Nothing is faded out here; open_safe and two fabric objects are only faded in.
	/// </summary>
	public void OpenSafe () {
		if (CursorItem ("key")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_safe_open")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_key_safe", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_safe_open");
				FadeIn ("open_safe", 0.5f);
				FadeIn ("ITEM_red_fabric", 0.5f);
				FadeIn ("red_fabric", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_saf");
		}
	}

	public void Elephant () {
		if (CursorItem ("elephant")) {
			if (!GamepointManager.Instance.Checked ("loc08_ho01_elephant")) {
				AudioManager.Instance.CreateSoundAudioSource("audio/use_elephant", 0.8f, false); 
				GamepointManager.Instance.Check ("loc08_ho01_elephant");
				FadeOut ("Stand_with_elephants", 0.5f);
				FadeIn ("ITEM_elephant1", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
			}
		} else {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_HO1_elephant");
		}
	}

	/// <summary>
	/// base.Hint runs first. Then the first unset checkpoint in this chain picks the zone to
	/// highlight; the pruner and ivy checkpoints are not part of the chain. For example, if the
	/// helmet is combined and the flag is down but the plate is not combined, _plateZone is
	/// highlighted. When every listed checkpoint is set, no zone is highlighted.
	/// </summary>
	protected override void Hint (object sender, System.EventArgs e) {
		base.Hint (sender, e);
		if (!Gamepoint.Checked ("loc08_ho01_helmet_combined")) {
			UIHintController.Instance.HintHO (_helmetZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_flag_away")) {
			UIHintController.Instance.HintHO (_flagZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_plate_combined")) {
			UIHintController.Instance.HintHO (_plateZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_camera_combined")) {
			UIHintController.Instance.HintHO (_cameraZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_cat_combined")) {
			UIHintController.Instance.HintHO (_catZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_car_combined")) {
			UIHintController.Instance.HintHO (_carZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_vase_broken")) {
			UIHintController.Instance.HintHO (_vaseZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_bell_1_placed")) {
			UIHintController.Instance.HintHO (_bell1Zone);
		} else if (!Gamepoint.Checked ("loc08_ho01_bell_2_placed")) {
			UIHintController.Instance.HintHO (_bell2Zone);
		} else if (!Gamepoint.Checked ("loc08_ho01_bell_3_placed")) {
			UIHintController.Instance.HintHO (_bell3Zone);
		} else if (!Gamepoint.Checked ("loc08_ho01_magnet_showed")) {
			UIHintController.Instance.HintHO (_magnetZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_poster_clicked")) {
			UIHintController.Instance.HintHO (_posterZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_safe_open")) {
			UIHintController.Instance.HintHO (_safeZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_elephant")) {
			UIHintController.Instance.HintHO (_elefZone);
		} else if (!Gamepoint.Checked ("loc08_ho01_phone_combined")) {
			UIHintController.Instance.HintHO (_ancorZone);
		}
	}
}
