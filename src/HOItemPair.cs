/*
 * One half of a matching pair driven by HOPair. A click raises OnPickAction, which HOPair turns
 * into a selection. HOPair then calls Select to highlight or clear this item, and Find once both
 * items of the pair are matched. Find records the name in the profile, renames the item and fades
 * it out.
 */
using System.Linq;
using UnityEngine;

public class HOItemPair : HOItemBase
{
	private SpriteRenderer _sprite;
	private int _sortingOrderTmp;

	public override void Start()
	{
		base.Start();
		_sprite = GetComponent<SpriteRenderer>();
		// Stores the editor-set order so that Select(false) can restore it after the 1000 used
		// while selected.
		_sortingOrderTmp = _sprite.sortingOrder;
	}

	public override void OnLeftPointerClick()
	{
		base.OnLeftPointerClick();
		if (!Active)
		{
			return;
		}
		OnPickAction();
	}

	/// <summary>
	/// Selecting keeps the item's name: Find saves the pair's items in the profile by their names.
	/// </summary>
	public void Select(bool select)
	{
		if (select)
		{
			_sprite.sortingOrder = 1000;
			Anim.Play("HOItem_pairItemSelect");
		} else
		{
			_sprite.sortingOrder = _sortingOrderTmp;
			Anim.Play("New State");
		}
	}

	public void Find()
	{
		if (!HOBase.Instance.cursorItem)
		{
			if (Active)
			{
				// Clearing Active makes later clicks return early, so a found item cannot be
				// selected again.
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
				foreach (ObjectFader fader in ObjectsToFadeOnPick)
				{
					fader.FadeOutByTime(0.1f);
				}
				GetComponent<SpriteRenderer>().sortingOrder = 1000;
			}
		}
	}
}
