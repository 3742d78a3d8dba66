/*
 * Holds the pick state shared by draggable objects and ties each change to the inventory
 * controller's current picked object and to the Active flag; subclasses supply the pick, drop and
 * use behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class DraggableObjectBase : ActionZoneBase {
	private InventoryItemState _state;

	public InventoryItemState State {
		get {
			return _state;
		}
		set {
			// The side effects run before _state is set, so OnPick still sees the previous state.
			if (value == InventoryItemState.Picked) {
				OnPick ();
				UIController.Instance.ShowPopUp (null);
				UIController.Instance.UIInventoryController.CurrentPickedObject = this;
				Active = false;
			} else if (value == InventoryItemState.Fly) {
				UIController.Instance.UIInventoryController.CurrentPickedObject = null;
				Active = false;
			} else if (value == InventoryItemState.None) {
				Active = true;
			}
			_state = value;
		}
	}

	public override void Update() {
		base.Update ();
		if (State == InventoryItemState.Picked) {
			// A ray with zero direction only tests the point under the cursor: a left click on
			// empty space, or any right click, drops the held object.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if ((Input.GetMouseButtonDown(0) && hit.collider == null) || Input.GetMouseButtonDown(1)) {
				Drop ();
			}
		}
	}

	public virtual void OnPick() {}

	public virtual void Drop(ItemBase fromScene = null) {}

	public virtual void Use(ItemBase fromScene = null) {}

	public virtual void DestroyItem() {
		if (UIController.Instance.UIInventoryController.CurrentPickedObject == this)
			UIController.Instance.UIInventoryController.CurrentPickedObject = null;
		this.Recycle ();
	}

	public virtual bool ItemFull {
		get {
			return true;
		}
	}
}
