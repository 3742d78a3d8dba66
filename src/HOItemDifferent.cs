/*
 * A spot-the-difference item. A click while it is active and no cursor item is held records its
 * name in the profile entry for this scene and renames it to "PickedItem". It then plays the found
 * clip on its own Animator and asks the linked HODifference to recount. There is no sound, fade or
 * slot effect.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class HOItemDifferent : HOItemBase
{
	[SerializeField]
	private string _textId;

	[SerializeField]
	private GameObject difference;

	[SerializeField]
	private HODifference DiffLogic;

	private Animator diff_anim;

	private UIHOItemSlot _currentItemSlot;

	public UIHOItemSlot CurrentItemSlot
	{
		get
		{
			return _currentItemSlot;
		}

		set
		{
			_currentItemSlot = value;
		}
	}

	public string TextId()
	{
		return UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(_textId);
	}

	public override void Start()
	{
		base.Start();
		// Caches the Animator that Pick plays the found clip on.
		diff_anim = GetComponent<Animator>();
	}

	public virtual void Pick()
	{
		if (!HOBase.Instance.cursorItem)
		{
			if (Active)
			{
				// Clearing Active first makes any later click return early in OnLeftPointerClick.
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
				diff_anim.Play("HOItem_diffItemFound");
				DiffLogic.Recount();
			}
		}
	}

	private IEnumerator ChangeLayer()
	{
		yield return new WaitForSeconds(0.2f);
		difference.layer = 0;
		SetLayerRecursively(difference, 0);
	}

	/// <summary>
	/// Sets the layer on obj and then on every descendant, depth first; a null object or child ends
	/// that branch.
	/// </summary>
	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}

		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	public override void OnLeftPointerClick()
	{
		base.OnLeftPointerClick();
		if (!Active)
		{
			return;
		}
		Pick();
	}
}
