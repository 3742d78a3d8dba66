using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Spot-the-difference scene: the panel counts the differences still to find, and finding the last
/// one finishes the scene.
/// </summary>
public class HODifference : HOBase
{
	[SerializeField]
	private List<HOItemDifferent> _differences;

	public override void Start()
	{
		base.Start();
		UIController.Instance.UIInventoryController.gameObject.SetActive(false);
		UIController.Instance.UIHODiffController.gameObject.SetActive(true);

		// Differences the profile lists as found are taken out and already count.
		Hog hog = ProfileManager.Instance.CurrentProfile.Hogs.FirstOrDefault(x => x.hogId == GamePointName);
		if (hog != null)
		{
			foreach (HOItemDifferent item in _differences)
			{
				if (hog.itemsId.Contains(item.name))
				{
					item.Hide();
					item.name = "PickedItem";
				}
			}
		}
		Recount();
	}

	/// <summary>
	/// A found difference is renamed "PickedItem" before this runs, so it no longer counts.
	/// </summary>
	public void Recount()
	{
		int left = _differences.Count(x => x.name != "PickedItem");
		UIController.Instance.UIHODiffController.SetCount(left);
		if (left == 0)
		{
			Finish();
		}
	}

	public override void Exit()
	{
		base.Exit();
		UIController.Instance.UIHODiffController.gameObject.SetActive(false);
		UIController.Instance.UIInventoryController.gameObject.SetActive(true);
	}

	protected override void Hint(object sender, System.EventArgs e)
	{
		base.Hint(sender, e);
		foreach (HOItemDifferent item in _differences)
		{
			if (item.name != "PickedItem" && item.Active)
			{
				UIHintController.Instance.HintHO(item.transform);
				break;
			}
		}
	}
}
