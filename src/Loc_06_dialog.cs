/*
 * Drives the harlequin dialogue zoom. DialogStart disables the casket item when the casket flag is
 * already checked. Taking the casket fades it out, checks that flag and runs DialogEnd. DialogEnd
 * checks the end flag, calls DelHintEvent, skips the Cutscene after one second and shows the
 * id_loc06_Dialog_BBT_End BBT. ToggleHUD fades the HUD canvas group in or out.
 */
using UnityEngine;
using DG.Tweening;

public class Loc_06_dialog : ZoomBase
{
    [SerializeField]
    SpriteRenderer _item_brideCasket_zt;
    [SerializeField]
    Animator _animator;
    [SerializeField]
    GameObject _item_brideCasket_zt_G;

    public void DialogStart()
    {
        if (Gamepoint.Checked("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt"))
        {
            _item_brideCasket_zt_G.GetComponent<ItemBase>().enabled = false;
            _item_brideCasket_zt_G.GetComponent<ActionZoneBase>().Active = false;
            _item_brideCasket_zt.enabled = false;
        }
    }

    public void DialogEnd()
    {
        GamepointManager.Instance.Check("loc06_dialog_harlequin_end");
        DelHintEvent();
        AddTimer(1, () =>
        {
            GetComponent<Cutscene>().Skip();
        });
        UIController.Instance.UIBBTController.ShowBBT("id_loc06_Dialog_BBT_End");
    }

    public void AddBrideCasket_zt()
    {
        GetComponent<Animator>().Stop();
        _item_brideCasket_zt.DOFade(0, 0.2f);
        Gamepoint.Check("loc06_Dialog_BBT_End_Add_Item_brideCasket_zt");
        DialogEnd();
    }
    public void ToggleHUD ()
    {
        // The current interactable state decides the direction, so the fade, interactable and
        // raycast blocking always flip together.
        if (!UIController.Instance.Hud.GetComponent<CanvasGroup> ().interactable)
        {
            UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade (1, 0.2f);
            UIController.Instance.Hud.GetComponent<CanvasGroup> ().interactable = true;
            UIController.Instance.Hud.GetComponent<CanvasGroup> ().blocksRaycasts = true;
        }
        else
        {
            UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
            UIController.Instance.Hud.GetComponent<CanvasGroup> ().interactable = false;
            UIController.Instance.Hud.GetComponent<CanvasGroup> ().blocksRaycasts = false;
        }
    }

}
