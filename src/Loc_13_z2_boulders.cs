/// <summary>
/// Using the jack consumes it and shows it in the zoom. After 1 s the zoom stone and the jack fade
/// and the point is set. 1 s after that, the scene stone fades.
/// </summary>
public class Loc_13_z2_boulders : ZoomBase
{
    public void Use_item_jack()
    {
        if (CursorItem("Item_jack") && !GamepointManager.Instance.Checked("loc12_used_item_jack"))
        {
            UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
            FadeIn("z2_jack", 0.5f);
            AddTimer(1.0f, () =>
            {
                FadeOut("z2_stone", 0.5f);
                FadeOut("z2_jack", 0.5f);
                AddTimer(1, () => {
                    FadeOut("stone", 0.5f);
                });
                GamepointManager.Instance.Check("loc12_used_item_jack");
            });
        }
    }
}
