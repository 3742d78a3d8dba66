/*
 * Runs the drawer zoom of the second location. The casket part and a crystal are picked up here,
 * the sun lock opens the niche leading to the hidden-object scene, and the harlequin cap is placed
 * on the drawer. The crystal and the cap can come in either order, and whichever arrives second
 * starts the harlequin dialog cutscene through StartDialog. Using the sun lock also turns on the
 * hidden-object particles in the Loc_02 scene component. Hint picks the first pending step in a
 * fixed order.
 */
using UnityEngine;

public class Loc_02_z1_Drawer : ZoomBase
{
	[SerializeField]
	private Animator _animator;
	
	[SerializeField]
	private GameObject[] _partH = new GameObject[2];
	
	public void AddItemCasketPart()
	{
		if(!Gamepoint.Checked("loc02_zm01_add_Item_CasketPart"))
		{
			FadeOut("casket_part",0.5f);
			Gamepoint.Check("loc02_zm01_add_Item_CasketPart");
		}
		
	}
	
	public void AddItemCristal()
	{
		Gamepoint.Check("loc02_zm01_add_Item_Cristal_1");
		if(Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap"))
		{
			StartDialog();
		}
	}
	
	public void UsedSunLock()
	{
		// The unlock sequence replays on each sun lock use, but the item is consumed and the flag
		// set only the first time. A wrong item shows a BBT only before the lock is used.
		if(CursorItem("Item_sun_lock"))
		{
			FadeIn("z1_lock_sun02", 0.5f);
			// Timeline: input is locked now; at 1 s the door and niche fade in and the particles
			// turn on; at 1.5 s input returns and the zoom closes.
			UIController.Instance.controlEnabled = false;
			
			if (!Gamepoint.Checked("loc02_zm01_used_Item_SunLock"))
			{
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				Gamepoint.Check("loc02_zm01_used_Item_SunLock");
				AudioManager.Instance.CreateSoundAudioSource("audio/use_sun_lock", 0.8f, false);
			}
			
			AddTimer(1f, () =>
			{
				FadeIn("openDoor_HO", 0.5f);
				FadeIn("z1_niche", 0.5f);
				FadeOut("z1_lock_sun02", 0.5f);
				
				LocationBase.Instance.CurrentScene.GetComponent<Loc_02>().SwitchHoParticlesActive(true);
				
				AudioManager.Instance.CreateSoundAudioSource("audio/drawer_open", 0.8f, false);
			});
			
			AddTimer(1.5f, () =>
			{
				UIController.Instance.controlEnabled = true;
				UIController.Instance.UiZoomController.ButtonCloseZoom();
			});
			
			
		}else if(!Gamepoint.Checked("loc02_zm01_used_Item_SunLock"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm01_use_Item_SunLock");
		}
	}
	
	public void UsedHarlequinCap()
	{
		if(CursorItem("Item_harlequin_cap"))
		{
			UIController.Instance.controlEnabled = false;
			FadeIn("z1_b_hubcap", 0.5f);
			_animator.enabled = true;
			
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			AudioManager.Instance.CreateSoundAudioSource("audio/use_harlequin_cap", 0.8f, false);
			
			Gamepoint.Check("loc02_zm01_used_Item_HarlequinCap");
			
			AddTimer(1f, () =>
			{
				for (int i = 0; i < _partH.Length; i++)
				{
					_animator.enabled = false;
					_partH[i].SetActive(false);
				}
				
				// If the crystal was already taken, the dialog starts with input still locked;
				// otherwise input is restored here.
				if(Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1"))
				{
					StartDialog();
				}else
				{
					UIController.Instance.controlEnabled = true;
				}
			});
			
		}else if(!Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap"))
		{
			BbtHarlequinCap();
		}
	}
	
	public void BbtHarlequinCap()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm01_use_Item_HarlequinCap");
	}
	
	public void StartDialog()
	{
		// Closes the open zoom, if there is one, before the cutscene, using the variant that keeps
		// controls disabled.
		if(UIController.Instance.UiZoomController.CurrentOpenedZoom)
		{
			UIController.Instance.UiZoomController.ButtonCloseZoomControlDisabled();
		}
		
		FadeOut("hubcap", 0.5f);
		FadeOut("harlequin_pink", 0.5f);
		FadeOut("harlequin_blue", 0.5f);

		UIController.Instance.UICutsceneController.StartCutscene("Dialogue_loc02_harlequin_01", () =>
		{
			// Runs when the cutscene finishes: records the end flag and shows the closing BBT.
			Gamepoint.Check("loc02_Dialog_End");
			UIController.Instance.UIBBTController.ShowBBT("id_loc02_Dialog_BBT_End");
		});
	}
	
	/// <summary>
	/// First match wins: casket part, then sun lock (after the lock step in the third zoom), then
	/// cap, then crystal; otherwise the close-zoom BBT is shown.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (!Gamepoint.Checked("loc02_zm01_add_Item_CasketPart"))
		{
			UIHintController.Instance.Hint("ITEM_casket_part");
		}else if (Gamepoint.Checked("loc02_zm03_used_Item_SunLock") && 
			!Gamepoint.Checked("loc02_zm01_used_Item_SunLock"))
		{
			UIHintController.Instance.HintInventory("Item_sun_lock", "USE_sun_lock");
		}else if (Gamepoint.Checked("loc02_HO_WIN_Add_Item_harlequin_cap") &&
			!Gamepoint.Checked("loc02_zm01_used_Item_HarlequinCap"))
		{
			UIHintController.Instance.HintInventory("Item_harlequin_cap", "USE_harlequin_cap");
		}else if (!Gamepoint.Checked("loc02_zm01_add_Item_Cristal_1"))
		{
			UIHintController.Instance.Hint("ITEM_cristal");
		}else
		{
			UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
		}
	}
}
