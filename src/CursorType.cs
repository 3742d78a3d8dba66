/// <summary>
/// The cursor shapes a CursorsPreset can show.
/// </summary>
public enum CursorType
{
    None,
    Default,
    Hand,
    Zoom,
    Use,
    Cutscene,
    Back,
    Left,
    Right,
    Up,
    Down,
    UpLeft,
    DownRight,
    UpRight,
    DownLeft,
    Question,
    Magic1,
    Magic2,
    Magic3,
    Magic4,
    Magic5
}
