/*
 * Turns a scene zone into a pickup: clicking it fades its listed objects, spawns an inventory item
 * from the _item prefab and passes the zone to that item's Drop, then marks the zone spent through
 * _zoneMethod and Active.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ItemBase : ActionZoneBase {

	public UIInventoryItem _item;
	public List<GameObject> _fadeOutList;
	public List<GameObject> _fadeIntList;
	[SerializeField]
	private float timeBeforeDrop;

	/// <summary>
	/// Spawns and hands over the item and hides the zone, with no guards, fades or sound.
	/// </summary>
	public void OnLClick (){
		UIInventoryItem item = _item.Spawn ();
		// The spawned copy takes the prefab's name, so later checks by name see that name.
		item.name = _item.name;
		item.Drop (this);
		_zoneMethod.Invoke ();
		Active = false;
		gameObject.SetActive (false);
	}

	public override void OnLeftPointerClick() {
		// Any held item is dropped first, even when this zone then ignores the click.
		if (UIController.Instance.UIInventoryController.CurrentPickedObject != null) {
			UIController.Instance.UIInventoryController.CurrentPickedObject.Drop ();
		}
		if (!Active)
			return;
		if (!UIController.Instance.controlEnabled && !enabledOnDisabledControl) return;
		foreach (GameObject obj in _fadeOutList) {
			RunAction (Actions.FadeOut.Create(UIController.Instance.UIInventoryController.ItemPickFadeTime), obj);
		}
		foreach (GameObject obj in _fadeIntList) {
			RunAction (Actions.FadeIn.Create(UIController.Instance.UIInventoryController.ItemPickFadeTime), obj);
		}
		// With a delay the zone is spent at once and the item is spawned later; a zone without an
		// item does nothing, with or without a delay.
		if (timeBeforeDrop > 0F && _item != null) {
			_zoneMethod.Invoke ();
			Active = false;
			AddTimer(timeBeforeDrop, delegate {
				UIInventoryItem item = _item.Spawn ();
				AudioManager.Instance.CreateSoundAudioSource ("audio/item_take", 0.8f, false);
				item.name = _item.name;
				item.Drop (this);
			});
		} else if (_item != null) {
			UIInventoryItem item = _item.Spawn ();
			AudioManager.Instance.CreateSoundAudioSource ("audio/item_take", 0.8F, false);
			item.name = _item.name;
			item.Drop (this);
			_zoneMethod.Invoke ();
			Active = false;
		}
	}
}
