using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the hidden-object items: the pick animation, the faders run on a pick, and the events that
/// the scene logic (OnPick) and the list slots (OnActivate) listen to.
/// </summary>
public class HOItemBase : ActionZoneBase
{
	public List<ObjectFader> ObjectsToFadeOnPick;

	protected Animator _anim;

	private bool _wasActive;

	/// <summary>
	/// Raised by OnPickAction; HODefault, HOShadow, HOText and HOPair count the picks through it.
	/// </summary>
	public event Action OnPick = () => { };

	/// <summary>
	/// Raised in the frame after the item became pickable, whoever set Active (a scene frees some
	/// items through plain ActionZoneBase references, e.g. Loc_05_HO).
	/// </summary>
	public event Action OnActivate = () => { };

	/// <summary>
	/// Items that do not fetch their Animator in Start (pair, text) get it here on first use.
	/// </summary>
	protected Animator Anim
	{
		get
		{
			if (_anim == null)
			{
				_anim = GetComponent<Animator>();
			}
			return _anim;
		}
	}

	public override void Update()
	{
		base.Update();
		if (Active && !_wasActive)
		{
			OnActivate();
		}
		_wasActive = Active;
	}

	protected void OnPickAction()
	{
		OnPick();
	}

	/// <summary>
	/// Takes an item that the profile already lists as found out of the scene.
	/// </summary>
	public void Hide()
	{
		Active = false;
		gameObject.SetActive(false);
	}
}
