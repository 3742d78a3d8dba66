/// <summary>
/// Sets up the location on load and reacts to clicks there. On start, each hidden-object win that
/// has not yet paid out opens the item dialog for its reward and marks the payout, so each reward
/// is given once. Clicking the harlequin fades it out and plays its cutscene, restoring control
/// afterwards. The crows fade after 1 s only once the popper handle has been clicked, and the lamps
/// fade in after 1 s.
/// </summary>
public class Loc_12 : LocationBase
{
    private void Start()
    {
        base.Start();
        if (Gamepoint.Checked("loc12_HO_01_WIN") && !Gamepoint.Checked("loc12_HO_01_WIN_Add_Item_Jack"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_jack");
            Gamepoint.Check("loc12_HO_01_WIN_Add_Item_Jack");
        }
        if (Gamepoint.Checked("loc12_HO_02_WIN") && !Gamepoint.Checked("loc12_HO_02_WIN_Add_Item_hose"))
        {
            UIController.Instance.UIDialogsController.ButtonOpenDialogItem("Item_hose");
            Gamepoint.Check("loc12_HO_02_WIN_Add_Item_hose");
        }
    }

    public void ClickHarlequin()
    {
        FadeOut("harlequins", 0.5f);
        GamepointManager.Instance.Check("loc12_dialog_harlequin");
        UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc12_harlequin_01", () =>
        {
            UIController.Instance.ScreenFader.FadeOut(null);
            UIController.Instance.controlEnabled = true;
        });
    }

    public void CrowsHide()
    {
        if (GamepointManager.Instance.Checked("loc12_zm03_click_popper_handle"))
        {
            AddTimer(1.0f, () => {
                FadeOut("crows", 0.5f);
            });
        }
    }

    public void LampsTurn()
    {
        AddTimer(1, () => {
            FadeIn("lamps", 0.5f);
        });
    }
}
