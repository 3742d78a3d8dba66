/// <summary>
/// Kind of close-up a ZoomBase is, set in the inspector; no code reads it.
/// </summary>
public enum ZoomType
{
    Zoom,
    ZoomTool
}
