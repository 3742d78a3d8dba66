using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base of every clickable zone (scene zones, items, zoom and location switchers, HO and inventory
/// items). A left click reaches OnLeftPointerClick, which by default runs the inspector-wired
/// _zoneMethod while the zone is active and control is on; other buttons are ignored (a carried
/// item is dropped on a right click by DraggableObjectBase itself). Each zone registers its object
/// in the current location's _zonesInScene, where LocationBase, ZoomBase and the hints look zones
/// up by name.
/// </summary>
public class ActionZoneBase : MonoBehaviourEx, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

	public bool glintEnabled = true;
	public bool enabledOnDisabledControl;
	public string _popupText;
	public List<GameObject> FadeOutListEvent = new List<GameObject>();
	[SerializeField]
	protected Button.ButtonClickedEvent _zoneMethod = new Button.ButtonClickedEvent();
	/// <summary>
	/// The zone goes inactive once all of these are checked (see CheckZoneForDisabled).
	/// </summary>
	[SerializeField]
	protected List<string> _disableGamepoints = new List<string>();
	[SerializeField]
	protected bool _autoClose;
	[SerializeField]
	protected bool _activeBBT;

	public bool Active { get; set; } = true;

	/// <summary>
	/// Set when the zone was switched off by its gamepoints with _activeBBT: a click then shows the
	/// "nothing more here" bubble.
	/// </summary>
	public bool ActiveBBT { get; set; }

	public virtual void Awake() {
		Register();
	}

	/// <summary>
	/// Registers again in case no location was awake yet at Awake, turns the glint off if it was
	/// already seen (ZoomSwitcher stores scene + name), and follows the disable gamepoints.
	/// </summary>
	public virtual void Start() {
		Register();
		if (ProfileManager.Instance.CurrentProfile.checkedGlints.Contains(Application.loadedLevelName + name)) {
			glintEnabled = false;
		}
		if (_disableGamepoints.Count > 0) {
			GamepointManager.Instance.CheckGamepoint += OnCheckGamepoint;
			CheckZoneForDisabled();
		}
	}

	public virtual void Update() {}

	void OnDestroy() {
		GamepointManager.Instance.CheckGamepoint -= OnCheckGamepoint;
	}

	void Register() {
		if (LocationBase.Instance != null && !LocationBase.Instance._zonesInScene.Contains(gameObject)) {
			LocationBase.Instance._zonesInScene.Add(gameObject);
		}
	}

	void OnCheckGamepoint(object sender, System.EventArgs e) {
		CheckZoneForDisabled();
	}

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Left) {
			OnLeftPointerClick();
		}
	}

	void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
		OnPointerEnter();
	}

	void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
		OnPointerExit();
	}

	public virtual void OnLeftPointerClick() {
		if (!Active) return;
		if (!UIController.Instance.controlEnabled && !enabledOnDisabledControl) return;
		_zoneMethod.Invoke();
	}

	/// <summary>
	/// While the pointer is over a zone, UIController does not treat a click as a click on empty
	/// space (which drops the carried item). The popup text, if any, shows meanwhile.
	/// </summary>
	public virtual void OnPointerEnter() {
		UIController.Instance._isClickedOnZone = true;
		if (!string.IsNullOrEmpty(_popupText)) {
			UIController.Instance.ShowPopUp(_popupText);
		}
	}

	public virtual void OnPointerExit() {
		UIController.Instance._isClickedOnZone = false;
		if (!string.IsNullOrEmpty(_popupText)) {
			UIController.Instance.ShowPopUp(null);
		}
	}

	protected void OnActiveBBT() {
		if (ActiveBBT) {
			UIController.Instance.UIBBTController.ShowDisabledZoneBBT();
		}
	}

	protected virtual void AutoCloseZoom() {
		UIController.Instance.UiZoomController.ButtonCloseZoom();
	}

	/// <summary>
	/// Switches the zone off once every disable gamepoint is checked (an empty list never does),
	/// closing the open zoom first when _autoClose is set.
	/// </summary>
	protected virtual void CheckZoneForDisabled() {
		if (!Active || _disableGamepoints.Count == 0 || !_disableGamepoints.TrueForAll(GamepointManager.Instance.Checked)) return;
		if (_autoClose) AutoCloseZoom();
		Active = false;
		if (_activeBBT) ActiveBBT = true;
	}
}
