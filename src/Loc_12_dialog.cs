/// <summary>
/// Zoom view whose start-up only runs the ZoomBase behaviour.
/// </summary>
public class Loc_12_dialog : ZoomBase
{
    private void Start()
    {
        base.Start();
    }
}
