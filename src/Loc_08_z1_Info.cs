/*
 * A zoom view script whose handlers record checkpoints as items are taken and the cord is used;
 * they also drive the nail, heater and mitten animators. Hint picks the next step from those
 * checkpoints.
 */
using UnityEngine;
using System;

public class Loc_08_z1_Info : ZoomBase {

	[SerializeField] private Animator _animatorNail;
	[SerializeField] private Animator _animatorHeater;
	[SerializeField] private Animator _animatorMitten;

	public void AddItemZtMagnetr () {
		Gamepoint.Check ("loc08_zm01_add_item_zt_magnet");
	}

	public void AddItemMitten () {
		Gamepoint.Check ("loc08_zm01_add_Item_mitten");
	}

	public void AddItemNailfile () {
		// The nail animator, which ClickBag enabled, is switched off again once the nail file is
		// taken.
		_animatorNail.enabled = false;
		Gamepoint.Check ("loc08_zm01_add_Item_nailfile");
	}

	public void UsedCord () {
		if (CursorItem ("Item_cord")) {
			_animatorHeater.enabled = true;
			_animatorMitten.enabled = true;
			_animatorHeater.Play ("Loc_08_zm_1_Heater");
			_animatorMitten.Play ("Loc_08_zm_1_Mitten");
			Gamepoint.Check ("loc08_zm01_used_Item_cord");
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_8_use_cabel", 0.8f, false);
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_8_steam", 0.8f, false);
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		} else if (!Gamepoint.Checked ("loc08_zm01_used_Item_cord")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_zm01_use_Item_cord");
		}
	}

	/// <summary>
	/// This runs the same success path as UsedCord but shows no bubble on failure, so BbtCord can
	/// supply the message separately.
	/// </summary>
	public void UsedCord2 () {
		if (CursorItem ("Item_cord")) {
			_animatorHeater.enabled = true;
			_animatorMitten.enabled = true;
			_animatorHeater.Play ("Loc_08_zm_1_Heater");
			_animatorMitten.Play ("Loc_08_zm_1_Mitten");
			Gamepoint.Check ("loc08_zm01_used_Item_cord");
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_8_use_cabel", 0.8f, false);
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_8_steam", 0.8f, false);
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem ();
		}
	}

	public void BbtCord () {
		if (!Gamepoint.Checked ("loc08_zm01_used_Item_cord")) {
			UIController.Instance.UIBBTController.ShowBBT ("id_loc08_zm01_use_Item_cord_2");
		}
	}

	public void ClickBag () {
		_animatorNail.enabled = true;
		Gamepoint.Check ("loc08_zm01_Click_Bag");
		AudioManager.Instance.CreateSoundAudioSource("audio/bag_click", 0.8f, false);
	}

	protected override void Hint (object sender, EventArgs e)
	{
		// The first unmet step wins. For example, once the bag is clicked and the nail file taken,
		// the cord hint needs loc09_zm03_add_Item_cord, a checkpoint set outside this class.
		if (!Gamepoint.Checked ("loc08_zm01_add_item_zt_magnet")) {
			UIHintController.Instance.Hint ("ITEM_zt_magnet");
		} else if (!Gamepoint.Checked ("loc08_zm01_Click_Bag")) {
			UIHintController.Instance.Hint ("CLICK_bag");
		} else if (Gamepoint.Checked ("loc08_zm01_Click_Bag") && !Gamepoint.Checked ("loc08_zm01_add_Item_nailfile")) {
			UIHintController.Instance.Hint ("ITEM_item_Nailfile");
		} else if (Gamepoint.Checked ("loc09_zm03_add_Item_cord") && !Gamepoint.Checked ("loc08_zm01_used_Item_cord")) {
			UIHintController.Instance.HintInventory ("Item_cord", "USE_item_Cord");
		} else if (Gamepoint.Checked ("loc08_zm01_used_Item_cord") && !Gamepoint.Checked ("loc08_zm01_add_Item_mitten")) {
			UIHintController.Instance.Hint ("ITEM_item_mitten");
		} else {
			// This fallback covers every other case, including a cord that has not yet been
			// obtained, by suggesting the zoom be closed.
			UIController.Instance.UIBBTController.ShowBBT ("id_close_zoom");
		}
	}
}
