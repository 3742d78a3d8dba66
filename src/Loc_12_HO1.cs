/// <summary>
/// Hidden-object scene that adds nothing to the HODefault start-up.
/// </summary>
public class Loc_12_HO1 : HODefault
{
    public override void Start()
    {
        base.Start();
    }
}
