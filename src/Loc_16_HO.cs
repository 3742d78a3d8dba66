/// <summary>
/// Hidden-object scene that records its win as soon as it starts.
/// </summary>
public class Loc_16_HO : LocationBase
{
    private void Start()
    {
        base.Start();
        Gamepoint.Check("loc16_HO_WIN");
    }
}
