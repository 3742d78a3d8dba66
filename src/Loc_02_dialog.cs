/*
 * Runs the harlequin dialog zoom, where the door handle and the map are taken from the harlequins'
 * hands. Each take sets its own flag, and whichever take completes the pair calls DialogEnd.
 * DialogEnd restores input, stops the animator, records the dialog flag, removes the hint handler
 * and skips the cutscene 0.5 s later. DialogStart hides an item already taken when the dialog
 * reopens. ToggleHUD fades the HUD in or out.
 */
using UnityEngine;
using DG.Tweening;

public class Loc_02_dialog : ZoomBase
{
	[SerializeField]
	private GameObject _item_door_handle;
	
    [SerializeField]
    private GameObject _item_map;
	
    [SerializeField]
    private SpriteRenderer _map;
	
	[SerializeField]
    private SpriteRenderer _doorHandle;
	
	public void DialogEnd()
	{
		UIController.Instance.controlEnabled = true;
		GetComponent<Animator>().Stop();
		
		Gamepoint.Check("loc02_Dialog_Harlequin_01");
		FadeIn("bg_garden", 0.5f);
		DelHintEvent();
		
		AddTimer(0.5f, () =>
		{
			GetComponent<Cutscene>().Skip();
		});
	}
	
	public void AddDoorHandle()
	{
		FadeOut("pink_right_hand_1_item_0", 0.2f);
		Gamepoint.Check("loc02_Dialog_BBT_End_Add_Item_door_handle");
		
		// Order does not matter: this check and the matching one in AddMap let the second take end
		// the dialog.
		if(Gamepoint.Checked("loc02_Dialog_Add_Item_map"))
		{
			DialogEnd();
		}
	}
	
	public void DialogStart()
	{
		if(Gamepoint.Checked("loc02_Dialog_Add_Item_map"))
		{
			// The map is already owned, so the map button is shown and the map pickup is disabled
			// and hidden.
			UIController.Instance.UiButtons.ButtonShowMap(true);
			_item_map.GetComponent<ItemBase>().enabled = false;
			_item_map.GetComponent<ActionZoneBase>().Active = false;
			_map.enabled = false;
		}else if(Gamepoint.Checked("loc02_Dialog_BBT_End_Add_Item_door_handle"))
		{
			_item_door_handle.GetComponent<ItemBase>().enabled = false;
			_item_door_handle.GetComponent<ActionZoneBase>().Active = false;
			_doorHandle.enabled = false;
		}
	}
	
	public void AddMap()
	{
		FadeOut("blue_right_hand_0_item_1", 0.3f);
		Gamepoint.Check("loc02_Dialog_Add_Item_map");
		AudioManager.Instance.CreateSoundAudioSource("audio/item_take", 0.8f, false);
		
		AddTimer(0.2f, () =>
		{
			UIController.Instance.UiButtons.ButtonShowMap(true);
		});
		
		if(Gamepoint.Checked("loc02_Dialog_BBT_End_Add_Item_door_handle"))
		{
			DialogEnd();
		}
	}
	
	public void ToggleHUD()
	{
		// The HUD's state is read from interactable, not from its alpha; both fade directions take
		// 0.2 s.
		if (!UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable)
		{
			UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(1f, 0.2f);
			UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable = true;
			UIController.Instance.Hud.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		else
		{
			UIController.Instance.Hud.GetComponent<CanvasGroup>().DOFade(0f, 0.2f);
			UIController.Instance.Hud.GetComponent<CanvasGroup>().interactable = false;
			UIController.Instance.Hud.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}
}
