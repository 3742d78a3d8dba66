/*
 * Makes a scene object pickable with the mouse: a left click picks it up, it then follows the
 * cursor with the cursor image hidden, and a drop tweens it back to where it was picked up. Every
 * state change goes through the base class's State setter, which registers or clears the held
 * object in the inventory controller and toggles Active, so clicks, Update and Drop all rely on
 * setting State rather than the field.
 */
using UnityEngine;
using DG.Tweening;

public class DraggableItem : DraggableObjectBase {

	/// <summary>
	/// Sorting order from before pickup; the end of the return tween and Use both restore it.
	/// </summary>
	protected int _startingSortingOrder;
	[SerializeField]
	private float rotation;
	protected Vector2 _startingPosition = Vector2.zero;
	[SerializeField]
	private Vector2 _offset = Vector2.zero;

	public override void Update() {
		base.Update();
		// While the item is held it stands in for the cursor, so the cursor is hidden; the profile
		// flag picks which cursor preset gets hidden.
		if (State == InventoryItemState.Picked) {
			if (ProfileManager.Instance.CurrentProfile.use_default_cursor) {
				UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.None;
			} else {
				UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.None;
			}
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			transform.position = mousePos + new Vector3 (_offset.x, _offset.y, 0);
			transform.localPosition = new Vector3 (transform.localPosition.x + _offset.x, transform.localPosition.y + _offset.y, 0);
			transform.DORotate (new Vector3 (0, 0, rotation), 0.1f);
			if (Input.GetMouseButtonDown (1)) {
				Drop ();
			}
		}
	}

	public override void Drop(ItemBase fromScene = null) {
		AudioManager.Instance.CreateSoundAudioSource ("audio/drop_item_general", 0.8f, false);
		State = InventoryItemState.Fly;
		if (ProfileManager.Instance.CurrentProfile.use_default_cursor) {
			UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Default;
		} else {
			UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Default;
		}
		transform.DORotate (new Vector3 (0, 0, 0), 0.5f);
		// Fly keeps the item inactive for the half-second return; only when the move ends do the
		// faded objects get an opaque white colour, State go back to None and the sorting order
		// come back.
		transform.DOMove (_startingPosition, 0.5f).OnComplete (() => {
			foreach (GameObject obj in FadeOutListEvent) {
				obj.GetComponent<SpriteRenderer> ().color = Color.white;
			}
			State = InventoryItemState.None;
			GetComponent<SpriteRenderer> ().sortingOrder = _startingSortingOrder;
		});
	}

	public override void Use(ItemBase fromScene = null) {
		AudioManager.Instance.CreateSoundAudioSource ("audio/drop_item_general", 0.8f, false);
		State = InventoryItemState.Fly;
		// Unlike Drop, the item snaps back at once and passes from Fly to None in the same call,
		// so it is active again immediately.
		transform.position = _startingPosition;
		State = InventoryItemState.None;
		GetComponent<SpriteRenderer> ().sortingOrder = _startingSortingOrder;
	}

	public override void DestroyItem() {
		if (HOBase.Instance != null) {
			HOBase.Instance._zonesInScene.Remove (gameObject);
		}
		base.DestroyItem ();
	}

	public override void OnLeftPointerClick() {
		base.OnLeftPointerClick ();
		AudioManager.Instance.CreateSoundAudioSource ("audio/sticking_item_general", 0.8f, false);
		// The sound plays even when the click is then ignored.
		if (!Active || !UIController.Instance.controlEnabled)
			return;
		if (State == InventoryItemState.Picked) {
			Drop ();
		} else {
			State = InventoryItemState.Picked;
		}
		foreach (GameObject obj in FadeOutListEvent) {
			RunAction (Actions.FadeOut.Create(UIController.Instance.UIInventoryController.ItemPickFadeTime), obj);
		}
		_startingPosition = transform.position;
		_startingSortingOrder = GetComponent<SpriteRenderer> ().sortingOrder;
		// 1000 draws the held item above every sprite whose sorting order is lower.
		GetComponent<SpriteRenderer> ().sortingOrder = 1000;
	}
}
