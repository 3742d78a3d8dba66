/*
 * Drives a single hint/skip button with time-based cooldowns and spawns pooled hint objects that
 * fly along Bezier paths to scene zones, inventory items or hidden-object targets. Update compares
 * elapsed UTC time with the cooldown seconds, pushes the fraction to the button, and sets
 * _hintReady or _skipReady once the fraction reaches 1. ButtonHint uses up a ready charge,
 * restarts the hint clock and raises HintEvent. Each Hint* method checks and clears _hintReady,
 * finds its target transforms, then chains a first flight and, for two-target hints, a second
 * flight that starts next to the first target. Awake must run before other code reads Instance.
 */
using System;
using System.Collections.Generic;
using Actions;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class UIHintController : MonoBehaviourEx
{
	#region Event

	/// <summary>
	/// Raised by ButtonHint when a charge is used; DeleteHint replaces every subscriber with an
	/// empty delegate.
	/// </summary>
	public event EventHandler HintEvent;
	public event EventHandler SkipEvent;

	#endregion
	
	#region Variables

	/// <summary>
	/// Set in Awake, so if several instances wake, the last one wins.
	/// </summary>
	public static UIHintController Instance { get; private set; }

	[SerializeField] private Transform _hintPrefab;
	[SerializeField] private Transform _hintStartPos;
	public HintBtn _hintBtn;
	public MGSkipBtn _skipBtn;
	/// <summary>
	/// Seconds for a full recharge, used as divisors in the percentage properties. With 0, the
	/// division gives Infinity (or NaN when no time has passed), and both fail the "&lt; 1" test in
	/// Update, so the charge counts as ready at once.
	/// </summary>
	public float _hintCooldownTime = 5.0f;
	public float _skipCooldownTime = 5.0f;
	/// <summary>
	/// Starts at construction time, so the first cooldown counts from when the object is created.
	/// </summary>
	public DateTime _lastHintTime = DateTime.UtcNow;
	public DateTime _lastSkipTime = DateTime.UtcNow;
	/// <summary>
	/// Hint starts ready and skip starts not ready, which matches the full bar that Awake shows.
	/// </summary>
	public bool _skipReady = false;
	public bool _hintReady = true;

	private float _firstHintFlyTime = 1.5f;
	private float _secondHintFlyTime = 1.5f;

	#endregion

	#region CoolDown

	/// <summary>
	/// Returns the stored flag, which Update sets and the Hint* methods clear; it is not computed
	/// from the clock here.
	/// </summary>
	public bool isReady()
	{
		return _hintReady;
	}

	public bool skipIsReady()
	{
		return _skipReady;
	}

	/// <summary>
	/// Not clamped: with 2.5 s elapsed and a 5 s cooldown it gives 0.5, and after 12 s it gives
	/// 2.4. Update only compares it with 1.
	/// </summary>
	public float _hintRechargePercentage
	{
		get
		{
			return (float)DateTime.UtcNow.Subtract(_lastHintTime).TotalSeconds/_hintCooldownTime;
		}
	}
	
	public float _skipRechargePercentage
	{
		get
		{
			return (float)DateTime.UtcNow.Subtract(_lastSkipTime).TotalSeconds/_skipCooldownTime;
		}
	}

	#endregion

	#region MonoBehaviourEx

	private void Awake()
	{
		Instance = this;
		_hintBtn.SetHintProgress(1f);
	}

	/// <summary>
	/// Each frame, skip progress is handled first, then hint progress, so both flags can become
	/// ready in the same frame.
	/// </summary>
	private void Update()
	{
		// The debug hint key works only for the two profile names checked below.
		if (Input.GetKeyDown(KeyCode.H))
		{
			if (ProfileManager.Instance.CurrentProfile.name == "Cheater" ||
			    ProfileManager.Instance.CurrentProfile.name == "editor")
			{
				DebugHint();
			}
		}
		
		// In skip mode the button shows skip progress. The hint check below still runs to make the
		// hint ready, but shows its own progress only outside skip mode.
		if (_hintBtn.isSkip)
		{
			if(_skipRechargePercentage < 1f)
			{
				_hintBtn.SetHintProgress(_skipRechargePercentage);
			}
			else if (!_skipReady)
			{
				SkipReady();
			}
		}

		// The ready branch runs only while the flag is false, so HintReady and its button callback
		// fire once per recharge and not on every frame.
		if (_hintRechargePercentage < 1f)
		{
			if (!_hintBtn.isSkip) _hintBtn.SetHintProgress(_hintRechargePercentage);
		}
		else if (!_hintReady)
		{
			HintReady();
		}
	}

	#endregion
	
	#region Methods

	/// <summary>
	/// Clears both flags and restarts both clocks. Update then shows progress from 0 and makes each
	/// flag ready again after its own cooldown.
	/// </summary>
	public void ResetHint()
	{
		_hintReady = false;
		_skipReady = false;
		_lastHintTime = DateTime.UtcNow;
		_lastSkipTime = DateTime.UtcNow;
	}

	/// <summary>
	/// First flight goes to the magic controller's "first" object, the second goes from there to
	/// the zone named zone02. The flag is cleared before the lookup. If the zone is missing, the
	/// method returns with nothing shown, and since _lastHintTime is unchanged, Update makes the
	/// hint ready again on the next frame if the cooldown has already passed.
	/// </summary>
	public void HintMagic(string zone02)
	{
		Debug.Log("hint_magic_to_zone " + zone02);
		if (!_hintReady) return;
		_hintReady = false;
		
		Transform trans0 = null;
		Transform trans1 = null;

		trans0 = UIController.Instance.UIMagicController
			.first.transform;
		
		// If several zones share the name, the last match in the list is used.
		foreach (var zone in LocationBase.Instance.gameObject.GetComponent<LocationBase>()._zonesInScene)
		{
			if (zone != null && zone.name == zone02)
			{
				trans1 = zone.transform;
			}
		}
		
		if (trans1 == null) return;
		
		// Each spawned hint is parented under this controller with its scale reset, and is
		// returned with Recycle once its timers run.
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        // x and y come from the start marker, while z is always set to 1000.
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        // On arrival the object spins 360 degrees in 1 s, its particles stop after 1 s and it is
        // recycled after 4 s. The second object is spawned only after the first arrives.
        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, trans0, callback =>
	        {
		        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject0.gameObject);

		        AddTimer(1.0f, () =>
		        {
			        hintObject0.GetComponentInChildren<ParticleSystem>().Stop();
		        });
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });

		        if (trans1 != null)
		        {
			        var hintObject1 = this._hintPrefab.Spawn<Transform>();
			        hintObject1.SetParent(gameObject.transform);
			        hintObject1.localScale = Vector3.one;
        
			        // The second object starts offset by (-0.05, +0.05) from the first target, not
			        // from the first object's current position.
			        hintObject1.position = new Vector3(trans0.position.x - 0.05f, trans0.position.y + 0.05f, 1000.0f);
        
			        RunAction(
				        BezierTo.Create(this._secondHintFlyTime, trans1, callback3 =>
				        {
					        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject1.gameObject);

					        AddTimer(1.0f, () =>
					        {
						        hintObject1.GetComponentInChildren<ParticleSystem>().Stop();
					        });
		        
					        AddTimer(4.0f, () =>
					        {
						        hintObject1.Recycle();
					        });
				        }), hintObject1.gameObject);
		        }
	        }), hintObject0.gameObject);
	}

	/// <summary>
	/// Both names are looked up in the current scene's LocationBase. If either is missing, the
	/// method returns with the flag already cleared.
	/// </summary>
	public void Hint(string zone01, string zone02)
	{
		Debug.Log("hint_from_zone " + zone01 + " to_zone " + zone02);
		if (!_hintReady) return;
		_hintReady = false;
		
		Transform trans0 = null;
		Transform trans1 = null;

		foreach (var zone in LocationBase.Instance.CurrentScene.GetComponent<LocationBase>()._zonesInScene)
		{
			if (zone != null && zone.name == zone01)
			{
				trans0 = zone.transform;
			}
			else if (zone != null && zone.name == zone02)
			{
				trans1 = zone.transform;
			}
		}
		
		if (trans0 == null || trans1 == null) return;
		
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, trans0, callback =>
	        {
		        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject0.gameObject);

		        AddTimer(1.0f, () =>
		        {
			        hintObject0.GetComponentInChildren<ParticleSystem>().Stop();
		        });
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });

		        if (trans1 != null)
		        {
			        var hintObject1 = this._hintPrefab.Spawn<Transform>();
			        hintObject1.SetParent(gameObject.transform);
			        hintObject1.localScale = Vector3.one;
        
			        hintObject1.position = new Vector3(trans0.position.x - 0.05f, trans0.position.y + 0.05f, 1000.0f);
        
			        RunAction(
				        BezierTo.Create(this._secondHintFlyTime, trans1, callback3 =>
				        {
					        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject1.gameObject);

					        AddTimer(1.0f, () =>
					        {
						        hintObject1.GetComponentInChildren<ParticleSystem>().Stop();
					        });
		        
					        AddTimer(4.0f, () =>
					        {
						        hintObject1.Recycle();
					        });
				        }), hintObject1.gameObject);
		        }
	        }), hintObject0.gameObject);
	}
	
	/// <summary>
	/// Single-target hint: on arrival it plays the "HintExplode" animator state instead of spinning
	/// or stopping particles, and it is recycled 4 s later.
	/// </summary>
	public void Hint(string zoneName)
	{
		Debug.Log("hint_to_zone " + zoneName);
		if (!_hintReady)
		{
			Debug.Log("not_ready");
			return;
		}

		_hintReady = false;
		
		Transform trans = null;

		foreach (var zone in LocationBase.Instance.CurrentScene.GetComponent<LocationBase>()._zonesInScene)
		{
			if (zone != null && zone.name == zoneName)
			{
				trans = zone.transform;
			}
		}
		
		if (trans == null) return;
		
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, trans, callback =>
	        {
		        hintObject0.GetComponent<Animator>().Play("HintExplode");
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });

	        }), hintObject0.gameObject);
	}
	
	/// <summary>
	/// Target is passed in directly, with no lookup. zone.name is read in the log before any check,
	/// so a null argument fails before the flag is touched.
	/// </summary>
	public void HintHO(Transform zone)
	{
		Debug.Log("hint_to_object " + zone.name);
		if (!_hintReady)
		{
			Debug.Log("not_ready");
			return;
		}

		_hintReady = false;

		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, zone, callback =>
	        {
		        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject0.gameObject);

		        AddTimer(1.0f, () =>
		        {
			        hintObject0.GetComponentInChildren<ParticleSystem>().Stop();
		        });
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });
	        }), hintObject0.gameObject);
	}
	
	/// <summary>
	/// The list must hold at least two transforms, since indexes 0 and 1 are read in the log before
	/// the ready check. The first flight goes to zones[0] and the second from beside zones[0] to
	/// zones[1].
	/// </summary>
	public void HintHO(List<Transform> zones)
	{
		Debug.Log("hint_from_zone " + zones[0].name + " to_zone " + zones[1].name);
		if (!_hintReady) return;
		_hintReady = false;
		
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, zones[0], callback =>
	        {
		        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject0.gameObject);

		        AddTimer(1.0f, () =>
		        {
			        hintObject0.GetComponentInChildren<ParticleSystem>().Stop();
		        });
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });
		        
		        if (zones[0] != null)
		        {
			        var hintObject1 = this._hintPrefab.Spawn<Transform>();
			        hintObject1.SetParent(gameObject.transform);
			        hintObject1.localScale = Vector3.one;
        
			        hintObject1.position = new Vector3(zones[0].position.x - 0.05f, zones[0].position.y + 0.05f, 1000.0f);
        
			        RunAction(
				        BezierTo.Create(this._secondHintFlyTime, zones[1], callback3 =>
				        {
					        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject1.gameObject);

					        AddTimer(1.0f, () =>
					        {
						        hintObject1.GetComponentInChildren<ParticleSystem>().Stop();
					        });
		        
					        AddTimer(4.0f, () =>
					        {
						        hintObject1.Recycle();
					        });
				        }), hintObject1.gameObject);
		        }
	        }), hintObject0.gameObject);
	}
	
	public void HintHO(string zone01, string zone02)
	{
		Debug.Log("hint_from_zone " + zone01 + " to_zone " + zone02);
		if (!_hintReady) return;
		_hintReady = false;
		
		Transform trans0 = null;
		Transform trans1 = null;

		// Same two-zone lookup as Hint(zone01, zone02), but over HOBase's zones instead of
		// LocationBase's.
		foreach (var zone in HOBase.Instance.gameObject.GetComponent<HOBase>()._zonesInScene)
		{
			if (zone != null && zone.name == zone01)
			{
				trans0 = zone.transform;
			}
			else if (zone != null && zone.name == zone02)
			{
				trans1 = zone.transform;
			}
		}
		
		if (trans0 == null || trans1 == null) return;
		
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, trans0, callback =>
	        {
		        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject0.gameObject);

		        AddTimer(1.0f, () =>
		        {
			        hintObject0.GetComponentInChildren<ParticleSystem>().Stop();
		        });
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });

		        if (trans1 != null)
		        {
			        var hintObject1 = this._hintPrefab.Spawn<Transform>();
			        hintObject1.SetParent(gameObject.transform);
			        hintObject1.localScale = Vector3.one;
        
			        hintObject1.position = new Vector3(trans0.position.x - 0.05f, trans0.position.y + 0.05f, 1000.0f);
        
			        RunAction(
				        BezierTo.Create(this._secondHintFlyTime, trans1, callback3 =>
				        {
					        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject1.gameObject);

					        AddTimer(1.0f, () =>
					        {
						        hintObject1.GetComponentInChildren<ParticleSystem>().Stop();
					        });
		        
					        AddTimer(4.0f, () =>
					        {
						        hintObject1.Recycle();
					        });
				        }), hintObject1.gameObject);
		        }
	        }), hintObject0.gameObject);
	}

	/// <summary>
	/// One flight to the item's transform in its inventory slot, with no spin or particle stop,
	/// recycled 3 s after arrival.
	/// </summary>
	public void HintInventory(string itemName)
	{
		Debug.Log("hint_item " + itemName);
		if (!_hintReady) return;
		_hintReady = false;

		Transform trans0 = null;
		
		UIInventoryController.InventorySlot item = UIController.Instance.UIInventoryController.GetItemSlotByName(itemName);
		// item.Item is tested with Unity's bool conversion, which is false for both null and
		// destroyed objects.
		if (item != null && item.Item)
		{
			trans0 = item.Item.transform;
		}
		
		if (trans0 == null) return;
		
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, trans0, callback =>
	        {
		        AddTimer(3.0f, () =>
		        {
			        hintObject0.Recycle();
		        });
	        }), hintObject0.gameObject);
	}
	
	/// <summary>
	/// Uses LocationBase.Instance's own zone list rather than CurrentScene's. The first flight goes
	/// to the zone, and the second goes from beside the zone to the inventory item.
	/// </summary>
	public void HintInventory(string itemName, string zoneName)
	{
		Debug.Log("hint_item " + itemName + " to_zone " + zoneName);
		if (!_hintReady) return;
		_hintReady = false;

		Transform trans0 = null;
		Transform trans1 = null;

		foreach (var zone in LocationBase.Instance._zonesInScene)
		{
			if (zone != null && zone.name == zoneName)
			{
				trans0 = zone.transform;
			}
		}
		
		if (trans0 == null) return;
		
		UIInventoryController.InventorySlot item = UIController.Instance.UIInventoryController.GetItemSlotByName(itemName);
		if (item != null && item.Item)
		{
			trans1 = item.Item.transform;
		}
		
		if (trans1 == null) return;
		
		var hintObject0 = this._hintPrefab.Spawn<Transform>();
        hintObject0.SetParent(gameObject.transform);
        hintObject0.localScale = Vector3.one;
        
        hintObject0.position = new Vector3(_hintStartPos.position.x, _hintStartPos.position.y, 1000.0f);

        RunAction(
	        BezierTo.Create(this._firstHintFlyTime, trans0, callback =>
	        {
		        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject0.gameObject);

		        AddTimer(1.0f, () =>
		        {
			        hintObject0.GetComponentInChildren<ParticleSystem>().Stop();
		        });
		        
		        AddTimer(4.0f, () =>
		        {
			        hintObject0.Recycle();
		        });
		        
		        if (trans1 != null)
		        {
			        var hintObject1 = this._hintPrefab.Spawn<Transform>();
			        hintObject1.SetParent(gameObject.transform);
			        hintObject1.localScale = Vector3.one;
        
			        hintObject1.position = new Vector3(trans0.position.x - 0.05f, trans0.position.y + 0.05f, 1000.0f);
        
			        RunAction(
				        BezierTo.Create(this._secondHintFlyTime, trans1, callback3 =>
				        {
					        RunAction(RotateBy.Create(1.0f, 360.0f), hintObject1.gameObject);

					        AddTimer(1.0f, () =>
					        {
						        hintObject1.GetComponentInChildren<ParticleSystem>().Stop();
					        });
		        
					        AddTimer(4.0f, () =>
					        {
						        hintObject1.Recycle();
					        });
				        }), hintObject1.gameObject);
		        }
	        }), hintObject0.gameObject);
	}

	private void HintReady()
	{
		_hintBtn.OnChargedHint();
		_hintReady = true;
	}
	
	/// <summary>
	/// Uses the same button callback as HintReady; only the flag it sets is different.
	/// </summary>
	private void SkipReady()
	{
		_hintBtn.OnChargedHint();
		_skipReady = true;
	}
	
	/// <summary>
	/// Tutorial value 0 takes the normal path. Any other value takes the tutorial path, which can
	/// end a tutorial step and does not play the sound.
	/// </summary>
	public void ButtonHint(bool debugHint = false)
	{
		if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
		{
			// && binds tighter than ||, so any one of these passes: hint ready in hint mode, skip
			// ready in skip mode, or a debug call when the profile's _hint flag is set.
			if (_hintReady && !_hintBtn.isSkip || _skipReady && _hintBtn.isSkip || debugHint && ProfileManager.Instance.CurrentProfile._hint)
			{	
				// Only the hint clock restarts here and _hintReady is left as it is. The Hint*
				// methods are the ones that clear it.
				_lastHintTime = DateTime.UtcNow;
				_hintBtn.UseHint();
				if (HintEvent != null) HintEvent(this, EventArgs.Empty);
				AudioManager.Instance.CreateSoundAudioSource("audio/hint", 0.8f);
			}
			else
			{
				Debug.Log("hint_not_ready");
				_hintBtn.OnNotReadyHint();
			}
		}
		else
		{
			var step = UIController.Instance.UITutorial.CurrentTutorialStep;
			// A null step passes through. Any step other than 3 ignores the press entirely.
			if (step.HasValue && step.Value != 3) return;
			// Ends the current tutorial step only when gamepoint tutorial_step02 is checked and
			// tutorial_step03 is not.
			if (GamepointManager.Instance.Checked("tutorial_step02") && !GamepointManager.Instance.Checked("tutorial_step03"))
			{
				UIController.Instance.UITutorial.EndCurrentTutorialStep();
			}
			if (_hintReady && !_hintBtn.isSkip || _skipReady && _hintBtn.isSkip || debugHint && ProfileManager.Instance.CurrentProfile._hint)
			{
				// Unlike the normal path, this also clears _skipReady without restarting the skip
				// clock, so if the skip cooldown has already passed, Update sets it ready again on
				// the next frame while in skip mode.
				_skipReady = false;
				_lastHintTime = DateTime.UtcNow;
				_hintBtn.UseHint();
				if (HintEvent != null) HintEvent(this, EventArgs.Empty);
			}
			else
			{
				Debug.Log("hint_not_ready");
				_hintBtn.OnNotReadyHint();
			}
		}
	}

	/// <summary>
	/// Forces the hint ready, which also fires the button's charged callback, then presses with
	/// debugHint true. In the normal path the first condition already passes whenever the button is
	/// not in skip mode.
	/// </summary>
	public void DebugHint()
	{
		HintReady();
		ButtonHint(true);
	}

	/// <summary>
	/// Switches the button mode that Update and ButtonHint read to choose between hint and skip
	/// progress.
	/// </summary>
	public void SetSkip(bool skip)
	{
		_hintBtn.isSkip = skip;
	}

	/// <summary>
	/// Restarts the skip clock through Instance, so Update calls SkipReady again after
	/// _skipCooldownTime seconds.
	/// </summary>
	public void Skip()
	{
		Instance._lastSkipTime = DateTime.UtcNow;
		Instance._skipReady = false;
		_hintBtn.UseHint();
	}

	/// <summary>
	/// Assigning the event drops all current subscribers and leaves HintEvent non-null with a
	/// do-nothing handler, after which LocationBase is asked to add its handler.
	/// </summary>
	public void DeleteHint()
	{
		HintEvent = delegate(object o, EventArgs args) { };
		LocationBase.Instance.AddHintEvent();
	}
	#endregion
}
