/// <summary>
/// State of a carried object (DraggableObjectBase.State): at rest, on the cursor, flying back or
/// into the bar, or, for a zoom tool, opened.
/// </summary>
public enum InventoryItemState {
	None,
	Picked,
	Fly,
	Opened
}
