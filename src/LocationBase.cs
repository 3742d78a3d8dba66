/*
 * Base for a game location. On start it records the scene in the player profile, restores the
 * inventory lock, raises OnEnter, calls the screen fader's FadeOut and hooks hints; on destroy it
 * unhooks hints and raises OnLeave. Subclasses fill imagesList, particlesList, textList and
 * _zonesInScene, then drive scene objects by name through the fade, particle and zone helpers. A
 * timer calls Glint, which passes a glint effect through the active zones one at a time, limited
 * to the opened zoom when there is one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using SmartLocalization;

public class LocationBase : MonoBehaviourEx {

	[HideInInspector]
	public GameObject CurrentScene;
	/// <summary>
	/// Both events start with an empty handler, so they can be raised with no subscribers.
	/// </summary>
	public event Action OnEnter = () => { };
	public event Action OnLeave = () => { };
	
	protected void Start () {
		ProfileManager.Instance.CurrentProfile.currentScene = Application.loadedLevelName;
		ProfileManager.Instance.CurrentProfile.SaveXml();
		UIController.Instance.UIInventoryController.Locked = ProfileManager.Instance.CurrentProfile.InventoryLocked;
		OnEnter();
		CurrentScene = gameObject;
		Gamepoint = GamepointManager.Instance;
		UIController.Instance.ScreenFader.FadeOut (null);
		// Removing before adding keeps at most one subscription of this handler.
		UIHintController.Instance.HintEvent -= Hint;
		UIHintController.Instance.HintEvent += Hint;
		AddTimer(10, delegate {
			Glint ();
		}, true);
	}

	public void AddHintEvent() {
		// Unlike Start, this does not remove first, so each call adds one more Hint subscription.
		UIHintController.Instance.HintEvent += Hint;
	}

	void Glint() {
		if (!UIController.Instance.GlintEnabled || !ProfileManager.Instance.CurrentProfile._glints) return;
		List<ActionZoneBase> currentZones = new List<ActionZoneBase>();
		foreach (GameObject obj in _zonesInScene) {
			if (obj != null) {
				ActionZoneBase zone = obj.GetComponent<ActionZoneBase>();
				if (zone.glintEnabled && zone.Active) {
					currentZones.Add (zone);
				}
			}
		}
		if (currentZones.Count > 0) {
			for (int i = 0; i < currentZones.Count; i++) {
				// Round robin over the zones found in this call: with 3 zones _glintNum goes 0, 1,
				// 2, then wraps from 2 through -1 to 0. Each zone is tried at most once, and the
				// first zone that fits the current view glints.
				if (_glintNum >= currentZones.Count - 1) {
					_glintNum = -1;
				}
				_glintNum++;
				if (UIController.Instance.UiZoomController.CurrentOpenedZoom != null) {
					// Zones sit two levels below their zoom; with a zoom open only its zones
					// glint, otherwise only zones whose grandparent has no ZoomBase.
					if (currentZones[_glintNum].transform.parent.parent == UIController.Instance.UiZoomController.CurrentOpenedZoom.transform) {
						GlintEffect (currentZones[_glintNum].transform);
						break;
					}
				} else {
					if (currentZones[_glintNum].transform.parent.parent.GetComponent<ZoomBase>() == false) {
						GlintEffect (currentZones[_glintNum].transform);
						break;
					}
				}

			}
		}
	}

	void GlintEffect(Transform transform) {
		// The single shared glint object moves to the zone at z 1, turns 180 degrees over 2
		// seconds and is then reset, and grows to 1.5 over 1 second before shrinking to nothing
		// over the next.
		if (transform.GetComponent<ActionZoneBase>().Active && transform.GetComponent<ActionZoneBase>().glintEnabled) {
			Debug.Log ("glint " + transform.name);
			Transform glint = UIController.Instance.glint.transform;
			glint.position = new Vector3 (transform.position.x, transform.position.y, 1);
			glint.DOLocalRotate (new Vector3 (0, 0, 180), 2).OnComplete(
				delegate {
					glint.rotation = Quaternion.Euler (0, 0, 0);
				});
			glint.DOScale (new Vector3 (1.5f, 1.5f, 1.5f), 1).OnComplete(delegate {
				glint.DOScale (new Vector3 (0, 0, 0), 1);
			});
		}
	}
	
	/// <summary>
	/// Kept between calls so that successive glints move on to the next zone.
	/// </summary>
	private int _glintNum = -1;

	[HideInInspector]
	public List<GameObject> imagesList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> particlesList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> _zonesInScene = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> textList = new List<GameObject>();
	[HideInInspector]
	public GamepointManager Gamepoint = GamepointManager.Instance;
	public static LocationBase Instance;

	protected void Awake() {
		Instance = this;
	}

	protected ActionZoneBase Zone(string name) {
		GameObject item = null;
		// There is no break, so when several objects share a name the last one in the list wins;
		// null when none match.
		foreach (GameObject obj in _zonesInScene) {
			if (obj != null && obj.name == name) {
				item = obj;
			}
		}
		if (item != null) {
			return item.GetComponent<ActionZoneBase>();
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// Returns the first object with this name below the location, inactive ones included, or null.
	/// </summary>
	protected GameObject GetChild(string name) {
		foreach (Transform child in GetComponentsInChildren<Transform>(true)) {
			if (child.name == name) {
				return child.gameObject;
			}
		}
		return null;
	}
	
	protected virtual void Hint(object sender, EventArgs e) {}

	void OnDestroy() {
		UIHintController.Instance.HintEvent -= Hint;
		OnLeave ();
	}

	protected void ParticleOn(string imgName) {
		foreach (GameObject obj in particlesList) {
			if (obj.name == imgName) {
				// Each direct child needs a ParticleSystem; only the first object with the name is
				// used.
				foreach (Transform trans in obj.transform) {
					trans.GetComponent<ParticleSystem>().Play();
				}
				obj.gameObject.GetComponent<ParticleSystem>().Play();
				break;
			}
		}
	}

	protected void ParticleOff(string imgName) {
		foreach (GameObject obj in particlesList) {
			if (obj.name == imgName) {
				foreach (Transform trans in obj.transform) {
					trans.GetComponent<ParticleSystem>().Stop();
				}
				obj.gameObject.GetComponent<ParticleSystem>().Stop();
				break;
			}
		}
	}

	protected void FadeIn(string imgName, float length = 0.5f) {
		foreach (GameObject obj in imagesList) {
			if (obj != null && obj.gameObject.name == imgName) {
				// The sprites listed on ImageVisibility are enabled before fading so they show
				// while alpha rises; the object's own renderer fades only when
				// ImageVisibility.image is set.
				foreach (SpriteRenderer sprite in obj.GetComponent<ImageVisibility>().imagesList) {
					sprite.enabled = true;
					sprite.DOFade(1, length);
				}
				if (obj.GetComponent<ImageVisibility>().image != null) {
					obj.GetComponent<ImageVisibility>().image.enabled = true;
					obj.GetComponent<SpriteRenderer>().DOFade(1, length);
				}
				break;
			}
		}
	}
	
	protected void FadeOut(string imgName, float length = 0.5f) {
		foreach (GameObject obj in imagesList) {
			GameObject item = obj;
			if (item != null && item.gameObject.name == imgName) {
				foreach (SpriteRenderer sprite in item.GetComponent<ImageVisibility>().imagesList) {
					SpriteRenderer child = sprite;
					// Renderers are disabled only when their fade ends, so they stay visible
					// during it.
					child.DOFade(0, length).OnComplete(()=>{ child.enabled = false; });
				}
				item.gameObject.GetComponent<SpriteRenderer>().DOFade(0, length).OnComplete(()=>{
					if (item.GetComponent<ImageVisibility>().image != null) {
						item.GetComponent<ImageVisibility>().image.enabled = false;
					}
				});
				break;
			}
		}
	}

	protected void FontFadeIn(string imgName) {
		foreach (GameObject obj in textList) {
			if (obj != null && obj.gameObject.name == imgName) {
				if (obj.GetComponent<HOFontVisibility>().text != null) {
					obj.GetComponent<Text>().enabled = true;
					obj.GetComponent<Text>().DOFade(1, 0.5f);
				}
				break;
			}
		}
	}
	
	protected void FontFadeOut(string imgName) {
		foreach (GameObject obj in textList) {
			if (obj != null && obj.gameObject.name == imgName) {
				// Dims to 0.3 alpha and leaves the text enabled, unlike FontFadeIn, which acts
				// only when HOFontVisibility.text is set.
				obj.gameObject.GetComponent<Text>().DOFade(0.3f, 0.5f);
				break;
			}
		}
	}

	protected bool CursorItem(string name) {
		if (UIController.Instance.UIInventoryController.CurrentPickedObject != null) {
			if (UIController.Instance.UIInventoryController.CurrentPickedObject.name == name) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Adding the specified item and gamepoint after completion task in the minigame.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="var">Variable.</param>
	public void AddingItemAfterHoMg(string item, string var) {
		bool isHave = false;
		// The item is added and the gamepoint checked only while no inventory slot holds an item
		// of that name.
		foreach (UIInventoryController.InventorySlot slot in UIController.Instance.UIInventoryController._slots) {
			if (slot.Item != null && slot.Item.name == item) {
				isHave = true;
				break;
			}
		}
		if (!isHave) {
			UIController.Instance.UIDialogsController.ButtonOpenDialogItem (item);
			Gamepoint.Check (var);
		}
	}

}
