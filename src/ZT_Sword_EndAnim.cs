/// <summary>
/// Adds nothing to ZoomBase; all its behaviour is inherited.
/// </summary>
public class ZT_Sword_EndAnim : ZoomBase
{
}
