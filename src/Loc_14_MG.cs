/// <summary>
/// Mini-game scene that records its win as soon as it starts.
/// </summary>
public class Loc_14_MG : LocationBase
{
    private void Start()
    {
        base.Start();
        Gamepoint.Check("loc14_MG_WIN");
    }
}
