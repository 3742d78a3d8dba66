using UnityEngine;

/// <summary>
/// Base of a hidden-object scene: names the scene's record in the profile's Hogs, keeps items from
/// being picked while an item is carried, and on Finish records the win and leads back to the
/// location.
/// </summary>
public class HOBase : LocationBase
{
	/// <summary>
	/// Key of this scene's Hog record; the win gamepoint is this name plus "_WIN", e.g.
	/// "loc02_HO_01" gives "loc02_HO_01_WIN".
	/// </summary>
	public string GamePointName;

	/// <summary>
	/// True while an inventory item is on the cursor, as seen at the last frame, so the click that
	/// drops an item does not pick a hidden object too.
	/// </summary>
	[HideInInspector]
	public bool cursorItem;

	public static new HOBase Instance;

	protected new void Awake()
	{
		// A hidden-object part inside a live location (the text HO of Loc_10) leaves the location
		// instance to that location; in its own scene it becomes the location.
		if (!LocationBase.Instance)
		{
			base.Awake();
		}
		Instance = this;
	}

	public virtual void Start()
	{
		base.Start();
		// Leaving the scene (Finish, an exit zone, the map) ends the HO: Exit restores the HUD.
		OnLeave += Exit;
	}

	protected void Update()
	{
		cursorItem = UIController.Instance.UIInventoryController.CurrentPickedObject != null;
	}

	/// <summary>
	/// Runs when the scene is left; each kind hides its own panel.
	/// </summary>
	public virtual void Exit()
	{
	}

	/// <summary>
	/// Records the win and goes back to the location the scene belongs to ("Loc_02_HO" belongs to
	/// "Loc_02"); a part inside the location itself stays.
	/// </summary>
	protected void Finish()
	{
		Gamepoint.Check(GamePointName + "_WIN");
		string[] parts = Application.loadedLevelName.Split('_');
		string location = parts.Length > 1 ? parts[0] + "_" + parts[1] : Application.loadedLevelName;
		if (location != Application.loadedLevelName)
		{
			UIController.Instance.GoTo(location);
		}
	}
}
