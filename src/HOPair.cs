/*
 * Runs a pair-matching scene in which the CurrentSelectedItem setter decides whether a click
 * selects, deselects or completes a pair. Matches are checked in Gamepoint under the level name
 * plus the pair's index, so on a later visit Start hides those pairs and counts them as found.
 * Each found pair leads to CheckFinish, which updates the remaining count and calls Finish when
 * none are left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HOPair : HOBase
{
	[SerializeField]
	private List<HOItemsPair> _pairs;

	private HOItemPair _currentSelectedItem;

	private string GamePointPairName;

	public HOItemPair CurrentSelectedItem
	{
		get
		{
			return _currentSelectedItem;
		}

		// Clicking the selected item again deselects it. A second item of the same pair marks the
		// pair found and clears the selection. An item of another pair moves the highlight. With
		// nothing selected, the clicked item is highlighted.
		set
		{
			if (_currentSelectedItem)
			{
				if (_currentSelectedItem == value)
				{
					_currentSelectedItem.Select(false);
					value = null;
				} 
				else
				{
					HOItemsPair pair = CheckPair(_currentSelectedItem, value);
					if (pair != null)
					{
						pair.Found = true;
						value = null;
					} 
					else
					{
						_currentSelectedItem.Select(false);
						value.Select(true);
					}
				}
			} 
			else
			{
				value.Select(true);
			}
			_currentSelectedItem = value;
		}
	}

	public override void Start()
	{
		// All setup, including base.Start, runs after 0.5 s, while the UI panels below switch at
		// once.
		AddTimer(0.5f,	() =>
		{
			base.Start();

			UIController.Instance.UIHOPairController.SetCount(_pairs.Count);
			int i = 0;
			foreach (HOItemsPair pair in _pairs)
			{
				foreach (HOItemPair item in pair.items)
				{
					item.Active = true;
					HOItemPair _item = item;
					item.OnPick += () => { CurrentSelectedItem = _item; };
				}
				// For a level named Forest, the pairs get the keys Forest0, Forest1 and so on,
				// matching the keys CheckPair checks.
				GamePointPairName = Application.loadedLevelName + i;
				if (Gamepoint.Checked(GamePointPairName))
				{
					pair.items[0].Hide();
					pair.items[1].Hide();
					pair.Found = true;
					CheckFinish();
				}
				// The handler is subscribed after the restore above, so a restored pair calls
				// CheckFinish directly rather than through OnFound.
				pair.OnFound += CheckFinish;
				i++;
			} });

		UIController.Instance.UIInventoryController.gameObject.SetActive(false);
		UIController.Instance.UIHOPairController.gameObject.SetActive(true);
	}

	public override void Exit()
	{
		base.Exit();
		UIController.Instance.UIHOPairController.gameObject.SetActive(false);
		UIController.Instance.UIInventoryController.gameObject.SetActive(true);
	}

	private HOItemsPair CheckPair(HOItemPair item0, HOItemPair item1)
	{
		// Returns the first pair that holds both items and checks its Gamepoint so the match
		// survives a reload; returns null if no pair holds both.
		int i = 0;
		foreach (HOItemsPair pair in _pairs)
		{
			if (pair.items.Contains(item0) && pair.items.Contains(item1))
			{
				GamePointPairName = Application.loadedLevelName + i;
				Gamepoint.Check(GamePointPairName);
				return pair;
			}
			i++;
		}
		return null;
	}

	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint(sender, e);
		// With an item selected, the hint shows its partner; otherwise it shows both items of the
		// first pair not yet found.
		if (_currentSelectedItem != null)
		{
			foreach (HOItemsPair item in _pairs)
			{
				if (item.items[0] == _currentSelectedItem)
				{
					UIHintController.Instance.HintHO(item.items[1].transform);
					break;
				}
				if(item.items[1] == _currentSelectedItem)
				{
					UIHintController.Instance.HintHO(item.items[0].transform);
					break;
				}
			}
		} else
		{
			foreach (HOItemsPair item in _pairs)
			{
				if (!item.Found)
				{
					List<Transform> tmp = new List<Transform>(2);
					tmp.Add(item.items[0].transform);
					tmp.Add(item.items[1].transform);
					UIHintController.Instance.HintHO(tmp);
					break;
				}
			}
		}
	}

	private void CheckFinish()
	{
		UIController.Instance.UIHOPairController.SetCount(_pairs.Count(x => !x.Found));
		if (_pairs.Any(pair => !pair.Found))
		{
			return;
		}
		Finish();
	}

	[System.Serializable]
	public class HOItemsPair
	{
		public List<HOItemPair> items;
		private bool _found;

		public bool Found
		{
			get
			{
				return _found;
			}

			set
			{
				_found = value;
				if (_found)
				{
					foreach (HOItemPair item in items)
					{
						item.Find();
					}
					OnFound();
				}
			}
		}

		public event System.Action OnFound = () => { };
	}
}
