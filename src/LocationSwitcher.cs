/// <summary>
/// Goes to the location named by _locationName when clicked while active, first dropping any held
/// inventory item and calling HideBBT.
/// </summary>
public class LocationSwitcher : ActionZoneBase
{
	public string _locationName;

	public override void OnLeftPointerClick()
	{
		if (UIController.Instance.UIInventoryController.CurrentPickedObject != null)
		{
			UIController.Instance.UIInventoryController.CurrentPickedObject.Drop ();
		}
		base.OnLeftPointerClick();
		if (!Active) return;
		UIController.Instance.UIBBTController.HideBBT();
		UIController.Instance.GoTo(_locationName);
	}

}
