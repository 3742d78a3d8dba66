/// <summary>
/// Two-step zoom. The open click shows the open and up sprites plus the up click zone; the up click
/// swaps up for down. Each step records a point.
/// </summary>
public class Loc_12_z1_power_box : ZoomBase
{
    public void CLICK_z1_open()
    {
        FadeIn("z1_open", 0.5f);
        FadeIn("z1_up", 0.5f);
        FadeIn("CLICK_z1_up", 0.5f);
        Gamepoint.Check("loc12_zm01_click_z1_open");
    }

    public void CLICK_z1_up()
    {
        FadeOut("z1_up", 0.5f);
        FadeOut("CLICK_z1_up", 0.5f);
        FadeIn("z1_down", 0.5f);
        Gamepoint.Check("loc12_zm01_click_z1_up");
    }
}
