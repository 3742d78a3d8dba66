/*
 * A shadow-matching item tied to an HOShadow scene and one UI shadow slot. Picking it saves its
 * name, plays the pick feedback and sends an effect to the slot. If reserve items remain, the
 * first one takes over the slot after 0.5 s. Otherwise target x positions are computed so that
 * Update slides the other slots toward the emptied one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HOItemShadow : HOItemBase
{
	private UIHOItemShadow _currentItemShadow;
	/// <summary>
	/// Target anchored x for each inventory slot, indexed like HOShadow.UIItems. It stays empty
	/// until a pick with no reserves fills it, and Update only moves slots once it has entries.
	/// </summary>
	List <float> finishXofPositionsItems = new List<float>();

	public UIHOItemShadow CurrentHOItemShadow
	{
		get
		{
			return _currentItemShadow;
		}

		set
		{
			_currentItemShadow = value;
		}
	}

	public HOShadow _hoShadow;

	public override void Start()
	{
		base.Start();
		_anim = GetComponent<Animator>();
	}

	public virtual void Pick()
	{
		if (!HOBase.Instance.cursorItem)
		{
			if (Active)
			{
				Active = false;
				if (ProfileManager.Instance.CurrentProfile.Hogs.Count == 0 ||
				    ProfileManager.Instance.CurrentProfile.Hogs.FirstOrDefault(x => x.hogId == HOBase.Instance.GamePointName) == null)
				{
					ProfileManager.Instance.CurrentProfile.Hogs.Add(new Hog(HOBase.Instance.GamePointName, new System.Collections.Generic.List<string>
					{ name }));
					ProfileManager.Instance.CurrentProfile.SaveXml();
				}
				else
				{
					ProfileManager.Instance.CurrentProfile.Hogs.First(x => x.hogId == HOBase.Instance.GamePointName).
						AddToHog(name);
					ProfileManager.Instance.CurrentProfile.SaveXml();
				}
				name = "PickedItem";
				Anim.Play("HOItem_defaultItemPick");
				AudioManager.Instance.CreateSoundAudioSource("audio/ho_click_general", 0.8f, false);
				foreach (ObjectFader fader in ObjectsToFadeOnPick)
				{
					fader.FadeOutByTime(0.1f);
				}
				GetComponent<SpriteRenderer>().sortingOrder = 1000;
				
				
				if (_currentItemShadow != null)
				{
					GameObject pickEffect = Instantiate(UIController.Instance.UIHOController.PickEffect);

					pickEffect.transform.position = this.transform.position;
					pickEffect.SetActive(true);

					var targetPosition = _currentItemShadow.gameObject.transform.position;

					RunAction(
						Actions.Sequence.Create(
							Actions.Nop.Create(0.5f),
							Actions.MoveTo.Create(0.5f, targetPosition)
						), pickEffect
					);

					_currentItemShadow.CurrentHoItemShadow = null;
					
					if (_hoShadow.ReserveItemsIndexes.Count > 0)
					{
						// After 0.5 s, the first reserve item takes this slot and becomes active.
						// This item's index leaves the active list, the reserve index joins it,
						// and the reserve is removed from the front of the queue.
						AddTimer(0.5f, () =>
						{
							_currentItemShadow.CurrentHoItemShadow = _hoShadow.HoItems[_hoShadow.ReserveItemsIndexes[0]];
							_hoShadow.HoItems[_hoShadow.ReserveItemsIndexes[0]].Active = true;
							_hoShadow.ActiveItemsIndexes.Remove(_hoShadow.IndexItemFromListOf(this));
							_hoShadow.ActiveItemsIndexes.Add(_hoShadow.ReserveItemsIndexes[0]);
							_hoShadow.ReserveItemsIndexes.RemoveAt(0);
						});
					}
					
					
					else
					{
						// The emptied slot keeps its x, slots to its left get +50 and slots to its
						// right get -50. Example: with three slots at x 0, 100 and 200 and slot 1
						// emptied, the targets are 50, 100 and 150.
						var numOfLostItem = _hoShadow.UIItems.IndexOf(_currentItemShadow);
						finishXofPositionsItems = new List<float>();
						
						for (int i = 0; i < _hoShadow.maxCountItemsInInventory; i++)
						{
							var finishItemXpos = 0.0f;
							
							if (i < numOfLostItem)
							{
								finishItemXpos = _hoShadow.UIItems[i].GetComponent<RectTransform>().anchoredPosition.x + 50.0f;
							}
							else if (i > numOfLostItem)
							{
								finishItemXpos = _hoShadow.UIItems[i].GetComponent<RectTransform>().anchoredPosition.x - 50.0f;
							}
							else
							{
								finishItemXpos = _hoShadow.UIItems[i].GetComponent<RectTransform>().anchoredPosition.x;
							}
							
							finishXofPositionsItems.Add(finishItemXpos);
						}
					}
					
					// Input is off for 1 s, the 0.5 s wait plus the 0.5 s move of the effect.
					UIController.Instance.controlEnabled = false;
					AddTimer(1.0f, () =>
					{
						UIController.Instance.controlEnabled = true;
					});
				}

				OnPickAction();
			}
		}
	}

	void Update()
	{
		base.Update();
		var startItemsXpos = 0.0f;
		
		// Each frame, every enabled slot covers the fraction Time.deltaTime*4 of its remaining
		// distance, so at 60 fps it moves about 6.7% of the gap per frame and eases in.
		for (int i = 0; i < _hoShadow.maxCountItemsInInventory; i++)
		{
			if (_hoShadow.UIItems[i].enabled && finishXofPositionsItems.Count != 0)
			{
				RectTransform t = _hoShadow.UIItems[i].GetComponent<RectTransform>();
				startItemsXpos = t.anchoredPosition.x;
					_hoShadow.UIItems[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Lerp(startItemsXpos, finishXofPositionsItems[i], Time.deltaTime * 4.0f), t.anchoredPosition.y);
			}
		}
	}

	public override void OnLeftPointerClick()
	{
		base.OnLeftPointerClick();
		// The && binds first: the click is ignored when the item is inactive, or when control is
		// off and enabledOnDisabledControl is not set.
		if (!Active || !UIController.Instance.controlEnabled && !enabledOnDisabledControl)
		{
			return;
		}
		Pick();
	}
}
