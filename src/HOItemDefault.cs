/*
 * A clickable hidden-object item. When the player picks it while no cursor item is held and it is
 * still active, it records its name in the current profile's entry for this scene and renames
 * itself. It then plays the pick animation and sound, fades the linked objects, and sends a
 * spawned effect toward the UI slot assigned through CurrentItemSlot. OnLeftPointerClick is the
 * entry point, and Pick runs its work once because it clears Active first.
 */
using System.Linq;
using Actions;
using UnityEngine;

public class HOItemDefault : HOItemBase
{
	[SerializeField]
	private string _textId;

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

	/// <summary>
	/// Resolves the serialized key through the language manager on every call, so the text follows
	/// the language currently set.
	/// </summary>
	public string TextId()
	{
		return UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(_textId);
	}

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
				// Looks for a Hog whose hogId equals the scene's GamePointName. If there is none,
				// a new one is created holding this name; otherwise the name goes to AddToHog. The
				// profile is saved in both cases.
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
				// The profile stores the name from before this rename. Afterwards the item reads
				// "PickedItem", the same marker HOShadow checks for collected items.
				name = "PickedItem";
				Anim.Play("HOItem_defaultItemPick");
				AudioManager.Instance.CreateSoundAudioSource("audio/ho_click_general", 0.8f, false);
				foreach (ObjectFader fader in ObjectsToFadeOnPick)
				{
					fader.FadeOutByTime(0.1f);
				}
				// Order 1000 draws the item above sprites with a lower sorting order while the
				// pick animation plays.
				GetComponent<SpriteRenderer>().sortingOrder = 1000;
				if (_currentItemSlot != null)
				{
					GameObject pickEffect = Instantiate(UIController.Instance.UIHOController.PickEffect);
					
					pickEffect.transform.position = this.transform.position;
					pickEffect.SetActive(true);
					
					var targetPosition = _currentItemSlot.gameObject.transform.position;
					
					// The effect waits 0.5 s and then moves to the slot over 0.5 s, so it arrives
					// about 1 s after the pick.
					RunAction(
						Sequence.Create(
							Nop.Create(0.5f),
							MoveTo.Create(0.5f, targetPosition)
						), pickEffect
					);
					
					_currentItemSlot.CurrentHoItem = null;
				}
				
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
