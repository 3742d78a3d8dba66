/*
 * Handles the harlequin dialogue cutscene. AddBasket stops the animator, unlocks Loc_08, fades the
 * basket sprite and sets the flag that stops Loc_10 replaying the dialogue. DialogEnd then skips
 * the Cutscene after 1 s. ToggleHUD shows or hides the HUD.
 */
using DG.Tweening;
using UnityEngine;

public class Loc_10_dialog : ZoomBase
{
	[SerializeField]
	private SpriteRenderer _item_basket_zt;

	[SerializeField]
	private Animator _animator;

	public void DialogEnd()
	{
		GamepointManager.Instance.Check("loc10_dialog_harlequin_end");
		AddTimer(1f, delegate
		{
			GetComponent<Cutscene>().Skip();
		});
	}

	public void AddBasket()
	{
		GetComponent<Animator>().Stop();
		UIController.Instance.pathfind.MakeLocationAvaliable("Loc_08");
		_item_basket_zt.DOFade(0f, 0.2f);
		Gamepoint.Check("loc07_harlequin_Basket");
		Gamepoint.Check("loc10_ADD_item_zt_FullBasket");
		DialogEnd();
	}

	public void DialogStart()
	{
	}

	public void ToggleHUD()
	{
		// The CanvasGroup's interactable flag serves as the toggle state. The alpha fades over 0.2
		// s, while the input flags switch at once.
		if (!UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable)
		{
			UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(1f, 0.2f);
			UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable = true;
			UIController.Instance.Hud.GetComponent<CanvasGroup>().blocksRaycasts = true;
			return;
		}
		UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(0f, 0.2f);
		UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable = false;
		UIController.Instance.Hud.GetComponent<CanvasGroup>().blocksRaycasts = false;
	}
}
