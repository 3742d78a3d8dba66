using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// List hidden-object scene: the panel names the items still to find, one per slot; a slot freed by
/// a pick takes the next item not yet listed, and finding every item finishes the scene.
/// </summary>
public class HODefault : HOBase
{
	[SerializeField]
	private List<HOItemDefault> _hoItems;

	private List<HOItemDefault> _itemsToSearch = new List<HOItemDefault>();

	public override void Start()
	{
		base.Start();
		UIController.Instance.UIHOController.gameObject.SetActive(true);

		// Items the profile lists as found are hidden; the others are searched for.
		Hog hog = ProfileManager.Instance.CurrentProfile.Hogs.FirstOrDefault(x => x.hogId == GamePointName);
		foreach (HOItemDefault item in _hoItems)
		{
			if (hog != null && hog.itemsId.Contains(item.name))
			{
				item.Hide();
				item.name = "PickedItem";
			}
			else
			{
				HOItemDefault _item = item;
				item.OnPick += () => { ItemPicked(_item); };
				_itemsToSearch.Add(item);
			}
		}

		if (_itemsToSearch.Count == 0)
		{
			Finish();
			return;
		}
		AddTimer(0.1f, () =>
		{
			UIController.Instance.UIHOController.SetItemsToSearch(_itemsToSearch);
		});
	}

	/// <summary>
	/// The item's slot was cleared by the pick; after its hide animation it takes the first item
	/// still unlisted, chosen then so that items picked meanwhile are skipped.
	/// </summary>
	private void ItemPicked(HOItemDefault item)
	{
		_itemsToSearch.Remove(item);
		UIHOItemSlot slot = item.CurrentItemSlot;
		if (slot != null)
		{
			AddTimer(0.5f, () =>
			{
				List<UIHOItemSlot> slots = UIController.Instance.UIHOController.TextLabels();
				HOItemDefault next = _itemsToSearch.FirstOrDefault(x => !slots.Any(s => s.CurrentHoItem == x));
				if (next != null && slot.CurrentHoItem == null)
				{
					slot.CurrentHoItem = next;
				}
			});
		}
		if (_itemsToSearch.Count == 0)
		{
			Finish();
		}
	}

	public override void Exit()
	{
		base.Exit();
		UIController.Instance.UIHOController.gameObject.SetActive(false);
	}

	/// <summary>
	/// Points at the first listed item that can be picked now.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint(sender, e);
		foreach (UIHOItemSlot slot in UIController.Instance.UIHOController.TextLabels())
		{
			if (slot.CurrentHoItem != null && slot.CurrentHoItem.Active)
			{
				UIHintController.Instance.HintHO(slot.CurrentHoItem.transform);
				break;
			}
		}
	}
}
