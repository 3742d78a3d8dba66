/// <summary>
/// Each pickup fades its sprite and records its own point, for the trimmer or the spoon.
/// </summary>
public class Loc_13_z3_cobon : ZoomBase
{
    public void ADD_Item_garden_trimmer()
    {
        FadeOut("z3_garden_trimmer", 0.5f);
        Gamepoint.Check("loc13_zm03_add_item_garden_trimmer");
    }

    public void ADD_Item_spoon()
    {
        FadeOut("z3_spoon", 0.5f);
        Gamepoint.Check("loc13_zm03_add_item_spoon");
    }
}
