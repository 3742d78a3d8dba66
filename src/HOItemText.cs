/*
 * A keyword item for HOText. When picked with no cursor item while its Collider2D is enabled, it
 * saves its name to the profile, renames itself, plays the pick animation and fades linked
 * objects. It then raises OnPickAction, which HOText uses to mark its keyword found.
 */
using System.Linq;
using UnityEngine;

public class HOItemText : HOItemBase
{
	public override void Start()
	{
		base.Start();
	}

	public virtual void Pick()
	{
		if (!HOBase.Instance.cursorItem)
		{
			// Pick itself is gated on the collider; the Active test happens in OnLeftPointerClick
			// before this call.
			if (gameObject.GetComponent<Collider2D>().enabled)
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
				foreach (ObjectFader fader in ObjectsToFadeOnPick)
				{
					fader.FadeOutByTime(0.1f);
				}
				GetComponent<SpriteRenderer>().sortingOrder = 1000;
				OnPickAction();
			}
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
