/// <summary>
/// Mini-game scene that records its win as soon as it starts.
/// </summary>
public class Loc_13_MG : LocationBase
{
    private void Start()
    {
        base.Start();
        Gamepoint.Check("loc13_MG_WIN");
    }
}
