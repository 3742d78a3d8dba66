using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drag hidden-object scene: at most maxCountItemsInInventory items wait in the drag panel, the rest
/// in reserve in list order; each item used on its zone leaves the panel, its place going to the
/// first reserve item, and using every item finishes the scene.
/// </summary>
public class HODrag : HOBase
{
	[SerializeField]
	private List<HOItemDrag> _itemsForInventory;

	[Range(1, 8)]
	public int maxCountItemsInInventory;

	private List<int> _activeItemsIndexes = new List<int>();
	private List<int> _reserveItemsIndexes = new List<int>();

	private int _itemsUsed;

	public List<HOItemDrag> ItemsForInventory
	{
		get
		{
			return _itemsForInventory;
		}
	}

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

	public int MaxCountItemsInInventory
	{
		get
		{
			return maxCountItemsInInventory;
		}
	}

	public override void Start()
	{
		base.Start();
		UIController.Instance.UIInventoryController.gameObject.SetActive(false);
		UIController.Instance.UIHODragController.gameObject.SetActive(true);

		// Items the profile lists as used stay out of the panel; the others fill the active list up
		// to the maximum and the reserve after it.
		Hog hog = ProfileManager.Instance.CurrentProfile.Hogs.FirstOrDefault(x => x.hogId == GamePointName);
		for (int i = 0; i < _itemsForInventory.Count; i++)
		{
			if (hog != null && hog.itemsId.Contains(_itemsForInventory[i].name))
			{
				_itemsUsed++;
			}
			else if (_activeItemsIndexes.Count < maxCountItemsInInventory)
			{
				_activeItemsIndexes.Add(i);
			}
			else
			{
				_reserveItemsIndexes.Add(i);
			}
		}

		if (_itemsUsed >= _itemsForInventory.Count)
		{
			Finish();
			return;
		}
		AddTimer(0.1f, ShowItemsInInventory);
	}

	/// <summary>
	/// The panel fills its first slots with the active items in order; only those slots are shown.
	/// </summary>
	private void ShowItemsInInventory()
	{
		UIController.Instance.UIHODragController.SetItemsToSearch(_itemsForInventory, this);
		List<UIHOItemDrag> slots = UIController.Instance.UIHODragController.UIitemsSprites();
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].gameObject.SetActive(i < _activeItemsIndexes.Count);
		}
	}

	/// <summary>
	/// Called once the named item is used: it is saved as used, its place in the panel goes to the
	/// first reserve item (or the panel closes up), and the last one finishes the scene.
	/// </summary>
	protected void ShowHideInventoryItemByName(string name)
	{
		Hog hog = ProfileManager.Instance.CurrentProfile.Hogs.FirstOrDefault(x => x.hogId == GamePointName);
		if (hog == null)
		{
			ProfileManager.Instance.CurrentProfile.Hogs.Add(new Hog(GamePointName, new List<string> { name }));
		}
		else
		{
			hog.AddToHog(name);
		}
		ProfileManager.Instance.CurrentProfile.SaveXml();
		_itemsUsed++;

		int position = _activeItemsIndexes.IndexOf(_itemsForInventory.FindIndex(x => x.name == name));
		if (_reserveItemsIndexes.Count > 0)
		{
			_activeItemsIndexes[position] = _reserveItemsIndexes[0];
			_reserveItemsIndexes.RemoveAt(0);
		}
		else
		{
			_activeItemsIndexes.RemoveAt(position);
		}
		ShowItemsInInventory();

		if (_itemsUsed >= _itemsForInventory.Count)
		{
			Finish();
		}
	}

	public override void Exit()
	{
		base.Exit();
		UIController.Instance.UIHODragController.gameObject.SetActive(false);
		UIController.Instance.UIInventoryController.gameObject.SetActive(true);
	}
}
