/// <summary>
/// Hidden-object scene that adds nothing to HODefault.
/// </summary>
public class Loc_12_HO1 : HODefault
{
    public Loc_12_HO1()
    {
    }

    public override void Start()
    {
        base.Start();
    }
}
