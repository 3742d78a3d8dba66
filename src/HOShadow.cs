/*
 * Runs the shadow-matching scene, where at most maxCountItemsInInventory items are searchable at
 * once and the rest wait in a reserve queue that HOItemShadow draws from. Start removes items
 * already saved in the profile and hooks the rest to raise ItemsCollected. It then splits the
 * remaining indexes into active and reserve lists and sets scene items and UI slots to match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HOShadow : HOBase
{
	[SerializeField]
	private List<HOItemShadow> hoItems;
	
	[Range(1, 8)]
	public int maxCountItemsInInventory;
	
	private List<int> _activeItemsIndexes = new List<int>();
	private List<int> _reserveItemsIndexes = new List<int>();
	private List<UIHOItemShadow> uiItems;

	private int _itemsCollected;

	public List<int> ActiveItemsIndexes
	{
		get
		{
			return _activeItemsIndexes;
		}

		set
		{
			_activeItemsIndexes = value;
		}
	}

	public List<int> ReserveItemsIndexes
	{
		get
		{
			return _reserveItemsIndexes;
		}

		set
		{
			_reserveItemsIndexes = value;
		}
	}

	public List<UIHOItemShadow> UIItems
	{
		get
		{
			return uiItems;
		}
	}

	public int ItemsCollected
	{
		get
		{
			return _itemsCollected;
		}

		set
		{
			_itemsCollected = value;
			// Saved items are counted during Start too, so if every item was already saved, Finish
			// runs during Start.
			if(_itemsCollected >= hoItems.Count)
			{
				Finish();
			}
		}
	}

	public List<HOItemShadow> HoItems
	{
		get
		{
			return hoItems;
		}
	}

	public int IndexItemFromListOf(HOItemShadow obj)
	{
		return hoItems.IndexOf(obj);
	}

	public override void Start()
	{
		base.Start();

		
		UIController.Instance.UIHOShadowController.gameObject.SetActive(true);
		uiItems = UIController.Instance.UIHOShadowController.UIitemsSprites();
		
		
		if (ProfileManager.Instance.CurrentProfile.Hogs.Count > 0)
		{
			foreach (var hog in ProfileManager.Instance.CurrentProfile.Hogs)
			{
				if (hog.hogId == GamePointName && hog.itemsId.Count > 0)
				{
					foreach (string id in hog.itemsId)
					{
						// Iterates over a copy so entries can be nulled while scanning. A nulled
						// entry keeps the list length, so the indexes stay valid.
						foreach (HOItemShadow hoItem in hoItems.ToList())
						{
							if (hoItem != null && hoItem.name == id)
							{
								hoItems[hoItems.IndexOf(hoItem)] = null;
								hoItem.Hide();
								hoItem.name = "PickedItem";
								ItemsCollected++;
							}
						}
					}
				}
			}
		}
		
		foreach (HOItemShadow item in hoItems)
		{
			if (item != null)
			{
				item.OnPick += () => { ItemsCollected++; };
			}
		}

		CreateListsIndexesOfActiveAndDeactiveItems();
		ActivateActiveItemsInScene();
		DeactivateReserveItemsInScene();
		DeactiveUnnecessaryItemsInInventory();
		
		if (_itemsCollected < hoItems.Count)
		{
			AddTimer(0.1f, () =>
			{
				UIController.Instance.UIHOShadowController.SetItemsToSearch(hoItems, this);
			});
		}
	}

	private void DeactiveUnnecessaryItemsInInventory()
	{
		// With reserves, the slots past maxCountItemsInInventory are hidden; without them, the
		// slots past the active count are hidden.
		if (_reserveItemsIndexes.Count > 0)
		{
			for (int i = maxCountItemsInInventory; i < hoItems.Count; i++)
			{
				uiItems[i].gameObject.SetActive(false);
			}
		} else
		{
			for (int i = _activeItemsIndexes.Count; i < hoItems.Count; i++)
			{
				uiItems[i].gameObject.SetActive(false);
			}
		}
	}

	private void ActivateActiveItemsInScene()
	{
		for (int i = 0; i < _activeItemsIndexes.Count; i++)
		{
			hoItems[_activeItemsIndexes[i]].GetComponent<HOItemShadow>().Active = true;
		}
	}

	private void DeactivateReserveItemsInScene()
	{
		for (int i = 0; i < _reserveItemsIndexes.Count; i++)
		{
			hoItems[_reserveItemsIndexes[i]].GetComponent<HOItemShadow>().Active = false;
		}
	}

	/// <summary>
	/// Walks hoItems in order, skipping nulls and picked items; the first maxCountItemsInInventory
	/// go to active and the rest to reserve. Example: with 10 items, item 2 saved and max 4, active
	/// is 0,1,3,4 and reserve is 5 to 9.
	/// </summary>
	private void CreateListsIndexesOfActiveAndDeactiveItems()
	{
		int activeItemsCount = 0;
		
		for (int i = 0; i < hoItems.Count; i++)
		{
			if (activeItemsCount < maxCountItemsInInventory)
			{
				if (hoItems[i] != null && hoItems[i].name != "PickedItem")
				{
					_activeItemsIndexes.Add(i);
					activeItemsCount++;
				}
			}
			else if (hoItems[i] != null && hoItems[i].name != "PickedItem")
			{
				_reserveItemsIndexes.Add(i);
				activeItemsCount++;
			}
		}
	}

	public override void Exit()
	{
		base.Exit();
		UIController.Instance.UIHOShadowController.gameObject.SetActive(false);
	}
	
	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint(sender, e);
		
		// Hints every present item whose GameObject is active and that is marked Active, which are
		// the ones currently searchable.
		for (int i = 0; i < hoItems.Count; i++)
		{
			if(hoItems[i] != null && hoItems[i].gameObject.activeSelf && hoItems[i].Active)
			{
				UIHintController.Instance.HintHO(hoItems[i].transform);
			}
		}
	}
}
