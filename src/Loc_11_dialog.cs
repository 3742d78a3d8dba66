/*
 * Ends the Queen dialogs at this location and toggles the HUD. Each end handler marks progress
 * points, turns player control back on and moves to another location. ToggleHUD switches the HUD
 * canvas group between shown and hidden. None of these methods is called in this code, so they run
 * from outside events.
 */
using DG.Tweening;
using UnityEngine;

public class Loc_11_dialog : ZoomBase
{
    [SerializeField]
    private SpriteRenderer _item_key_pianino;
    [SerializeField]
    private Animator _animator;

    public void DialogEnd1()
    {
        // Stops the Animator found with GetComponent on this object rather than the _animator
        // field, then fades the key sprite out over 0.2 s.
        GetComponent<Animator>().Stop();
        _item_key_pianino.DOFade(0, 0.2f);
        DelHintEvent();
        AudioManager.Instance.CreateSoundAudioSource("audio/item_take", 0.8f, false);
        Gamepoint.Check("loc11_dialog_1_Queen_Add_item_key_pianino");
        // Marks Loc_11 as unavailable in pathfinding, so it can no longer be reached after this
        // dialog.
        UIController.Instance.pathfind.MakeLocationUnvaliable("Loc_11");
        FadeOut("queen_hand_02", 0.5f);
        Gamepoint.Check("loc11_dialog_Queen_end");
        Gamepoint.Check("loc11_Dialog_End_Add_key_piano");
        Gamepoint.Check("loc03_Mirror_Hall_First_time");
        // Restores the screen, control and zoom fader before GoTo, so Loc_03 does not open faded
        // out or locked.
        UIController.Instance.ScreenFader.FadeOut(null);
        UIController.Instance.controlEnabled = true;
        UIController.Instance.UiZoomController._zoomFader.DOFade(0, 0.5f);
        UIController.Instance.GoTo("Loc_03");
    }

    public void EndDialog2()
    {
        Gamepoint.Check("loc11_dialog_2_Queen_end");
        UIController.Instance.controlEnabled = true;
        UIController.Instance.GoTo("Loc_07");
    }

    public void ToggleHUD()
    {
        // Uses interactable as the current state. Both branches set the fade, interactable and
        // blocksRaycasts together, so the three stay in step; fading alone would still let the
        // hidden HUD take clicks.
        if (!UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable)
        {
            UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
            UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable = true;
            UIController.Instance.Hud.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
            UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable = false;
            UIController.Instance.Hud.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
}
