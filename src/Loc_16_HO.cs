/// <summary>
/// Loading this scene counts as the hidden-object win.
/// </summary>
public class Loc_16_HO : LocationBase
{
    public Loc_16_HO()
    {
    }

    private void Start()
    {
        base.Start();
        Gamepoint.Check("loc16_HO_WIN");
    }
}
