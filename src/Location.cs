/*
 * Scene logic for locations 06 to 08. Each class reacts to clicks passed on from the scene, such
 * as item pick-ups, item uses and text clicks. It sets named flags through Gamepoint, fades scene
 * objects in or out by name, plays animators and sounds, and shows text through UIController. Zoom
 * classes derive from ZoomBase and location classes from LocationBase. Both override Hint, which
 * walks an ordered chain of flag checks and shows the first match, so the order of those checks is
 * the suggested solution path. Flags set in one class are read by others: Loc_07's hints read
 * flags its zooms set, and Loc_08 reads flags named for other locations. Several actions turn
 * UIController control off and turn it back on through a timer or EndAnim.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

#region LOC06

#region ZOOM

/// <summary>
/// Логика зума в локации.
/// </summary>
public class Loc_06_z3_bed : ZoomBase
{

 
   

    /// <summary>
    /// Objects faded in together over 0.5 s on the first blanket click, while "bed_01" fades out.
    /// </summary>
    [SerializeField] private List<ObjectFader> _openBlanket;
    /// <summary>
    /// NarrativeOpen fades these out. FadeOut receives each object's name, not the object itself.
    /// </summary>
    [SerializeField] private List<GameObject> _narrativeSpMini;
    /// <summary>
    /// NarrativeOpen fades these in and NarrativeClose fades them out, again passed by name.
    /// </summary>
    [SerializeField] private List<GameObject> _narrativeSpBig;
    /// <summary>
    /// BBT id shown 0.1 s after NarrativeOpen.
    /// </summary>
    [SerializeField] private string _narrativeId_BBT;
    /// <summary>
    /// Flag names set by NarrativeOpen and NarrativeClose. Hint tests the literal strings
    /// "loc06_zm03_click_NarrativeOpen" and "...Close", so its narrative steps only advance when
    /// the inspector values are those names.
    /// </summary>
    [SerializeField] private string _narrativeVarOpen;
    [SerializeField] private string _narrativeVarClose;


    /// <summary>
    /// Book pick-up. The flag guard makes repeat calls do nothing, and the first call tries to
    /// auto-close the zoom.
    /// </summary>
    public void AddItemBook_1()
    {
        if (!Gamepoint.Checked("loc06_zm03_add_Item_book_1"))
        {
            Gamepoint.Check("loc06_zm03_add_Item_book_1");
            ExitAvtoCloseZoom();
        }
    }


    /// <summary>
    /// Sword pick-up, guarded like the book. Whichever of the two pick-ups happens second is the
    /// one that closes the zoom.
    /// </summary>
    public void AddItemLittleSword_zt()
    {
        if (!Gamepoint.Checked("loc06_zm03_add_Item_littleSword_zt"))
        {
            Gamepoint.Check("loc06_zm03_add_Item_littleSword_zt");
            ExitAvtoCloseZoom();
        }
    }


    /// <summary>
    /// Only the first click does anything. It opens the blanket visually, sets the flag Hint uses
    /// to move on, shows text and plays a sound.
    /// </summary>
    public void ClickBlanket()
    {
        if (!Gamepoint.Checked("loc06_zm03_Click_blanket"))
        {
            foreach (var VAR in _openBlanket)
            {
                VAR.FadeInByTime(0.5f);
            }
            
            
            FadeOut("bed_01", 0.5f);
            Gamepoint.Check("loc06_zm03_Click_blanket");
            UIController.Instance.UIBBTController.ShowBBT("id_loc06_zm03_Click_blanket");
            AudioManager.Instance.CreateSoundAudioSource("audio/blanket_click");
            
        }
    }
    /// <summary>
    /// With the boot on the cursor, the boot sprite fades in and the sound plays on every use, but
    /// the item is destroyed and the flag set only the first time. With another or no item, a text
    /// is shown until the boot has been used.
    /// </summary>
    public void UsedItemLittleBoot()
    {
        if (CursorItem("Item_little_boot"))
        {
            FadeIn("z3_little_boot", 0.5f);
            AudioManager.Instance.CreateSoundAudioSource("audio/use_little_boot");
            if (!Gamepoint.Checked("loc06_zm03_used_item_little_boot"))
            {
                UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
                Gamepoint.Check("loc06_zm03_used_item_little_boot");
            }
        }
        else
        {
            // Once the boot is used, clicks without it are silent.
            if (!Gamepoint.Checked("loc06_zm03_used_item_little_boot"))
            {
                
                UIController.Instance.UIBBTController.ShowBBT("id_loc06_zm03_use_item_little_boot");
            }
        }
    }
    /// <summary>
    /// Closes the zoom 0.5 s later only when both pick-up flags are set. Example: book taken, sword
    /// flag unset, nothing happens. Sword taken next, both flags set, and the timer calls
    /// ButtonCloseZoom.
    /// </summary>
    private void ExitAvtoCloseZoom()
    {
        if (Gamepoint.Checked("loc06_zm03_add_Item_book_1")&& Gamepoint.Checked("loc06_zm03_add_Item_littleSword_zt"))
        {
            AddTimer(0.5f, () =>
            {
                UIController.Instance.UiZoomController.ButtonCloseZoom();
            });
        }
    }
    public void BBT()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc06_zm03_Click_BBT_Narrative");
    }

    /// <summary>
    /// nameAudio is appended to "audio/", so passing "page" plays "audio/page".
    /// </summary>
    public void NarrativeOpen(string nameAudio)
    {
        foreach (var VAR in _narrativeSpMini)
        {
            FadeOut( VAR.name, 0.5f);
        }

        foreach (var VAR in _narrativeSpBig)
        {
            FadeIn(VAR.name, 0.5f);
        }
        
        // The flag is set immediately, not inside the timer, so a Hint call during the 0.1 s delay
        // already sees the narrative as open.
        Gamepoint.Check(_narrativeVarOpen);
        
        // The text appears 0.1 s after the fades start.
        AddTimer(0.1f, () =>
        {
            UIController.Instance.UIBBTController.ShowBBT(_narrativeId_BBT);
            
        });
        
        AudioManager.Instance.CreateSoundAudioSource("audio/"+nameAudio);

    }

    /// <summary>
    /// Only the big objects fade out. The mini objects hidden by NarrativeOpen are not faded back
    /// in here.
    /// </summary>
    public void NarrativeClose()
    {
        
        foreach (var VAR in _narrativeSpBig)
        {
            FadeOut( VAR.name, 0.5f);
        }
        
        Gamepoint.Check(_narrativeVarClose);
    }
    /// <summary>
    /// Ordered hint chain. The first unmet step shows its hint and returns, and the id_close_zoom
    /// text appears when nothing matches. Example: book taken, blanket not clicked, so
    /// "Click_blanket" is shown.
    /// </summary>
    protected override void Hint(object sender, System.EventArgs e)
    {
        if (!Gamepoint.Checked("loc06_zm03_add_Item_book_1"))
        {
            UIHintController.Instance.Hint("ITEM_item_book_1");
            return;
        }

        if (!Gamepoint.Checked("loc06_zm03_Click_blanket"))
        {
            UIHintController.Instance.Hint("Click_blanket");
            return;
            
        }

        // The first half of this test is always true here, since the previous step returns
        // whenever the blanket flag is unset.
        if (Gamepoint.Checked("loc06_zm03_Click_blanket") && !Gamepoint.Checked("loc06_zm03_click_NarrativeOpen"))
        {
            UIHintController.Instance.Hint("z3_item_card");
            return;
            
        }
        
        if (Gamepoint.Checked("loc06_zm03_click_NarrativeOpen") && !Gamepoint.Checked("loc06_zm03_click_NarrativeClose"))
        {
            UIHintController.Instance.Hint("z3_card_big");
            return;
            
        }

        // The boot step also needs "loc05_zm01_add_Item_little_boot". Without it, after the
        // narrative closes, this step and the next both fail and the chain falls through to the
        // close-zoom text.
        if (Gamepoint.Checked("loc05_zm01_add_Item_little_boot")&&Gamepoint.Checked("loc06_zm03_click_NarrativeClose")&& !Gamepoint.Checked("loc06_zm03_used_item_little_boot"))
        {
            UIHintController.Instance.HintInventory("Item_little_boot","USE_item_little_boot");
            return;
        }

        
        if (Gamepoint.Checked("loc06_zm03_used_item_little_boot")&& !Gamepoint.Checked("loc06_zm03_add_Item_littleSword_zt"))
        {
            UIHintController.Instance.Hint("ITEM_littleSword_zt");
            return;
        }
        UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");


    }


}
#endregion


#endregion


#region LOC07

#region LOCATION

/// <summary>
/// Location 07 scene logic: ambience, portal and harlequin animator state on entry, bush clicks
/// that reveal the harlequin, the move to Loc_10, and the location-level hint chain.
/// </summary>
public class Loc_07 : LocationBase
{
	/// <summary>
	/// Disabled and stopped in Start unless the cafe-win flag is set and the queen-dialog-end flag
	/// is not.
	/// </summary>
	[SerializeField] private Animator _portalAnimator;
	/// <summary>
	/// Started in Start or after the second bush click, and only while the basket flag is unset.
	/// </summary>
	[SerializeField] private Animator _harlequinAnimator;
	/// <summary>
	/// Plays the bush clips from the bush click handlers.
	/// </summary>
	[SerializeField] private Animator _sceneAnimator;

	/// <summary>
	/// base.Start() runs first. The looping ambience is scheduled 0.05 s later, and the animator
	/// state is decided right away from flags.
	/// </summary>
	private void Start()
	{
		base.Start();
		
		AddTimer(0.05f, () =>
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_07_back");
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_crow", 20f, 30f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_bicycle", 20f, 30f);
            
		});
		
		
		// The empty branch leaves the portal animator as set in the scene. Every other combination
		// disables and stops it.
		if (Gamepoint.Checked("loc10_MG_Cafe_Win")
		    && !Gamepoint.Checked("loc11_dialog_2_Queen_end"))
		{
			
		}
		else
		{
			_portalAnimator.enabled = false;
			_portalAnimator.Stop();
		}
		
		// Restores the harlequin animation when the scene is re-entered after the dialog flag,
		// which ClickBush2 sets, but before the basket step.
		if (!Gamepoint.Checked("loc07_harlequin_Basket")
		    && Gamepoint.Checked("loc07_dialog_end"))
		{
			_harlequinAnimator.enabled = true;
			_harlequinAnimator.Play("Loc_07_harlequin");
		}
	}
	
	
	public void AddCristall() { Gamepoint.Check("loc07_add_Item_cristal_2"); }
	
	
	/// <summary>
	/// Plays the clip named "Loc_07_bush2" and turns UIController control off for 1 s. The flag is
	/// set right away, not after the timer.
	/// </summary>
	public void ClickBush1()
	{
		_sceneAnimator.Play("Loc_07_bush2");
		AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_click_bush");
		UIController.Instance.controlEnabled = false;
		AddTimer(1f, () =>
		{
			UIController.Instance.controlEnabled = true;
		});
		Gamepoint.Check("loc07_harlequin_bush1");
	}
	
	
	/// <summary>
	/// The second bush click. When its 1 s timer fires, control comes back, the harlequin fades in
	/// and animates, and "loc07_dialog_end" is set. Start and Hint both read that flag.
	/// </summary>
	public void ClickBush2()
	{
		_sceneAnimator.Play("Loc_07_bush1");
		AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_click_bush");
		UIController.Instance.controlEnabled = false;
		AddTimer(1f, () =>
		{
			UIController.Instance.controlEnabled = true;
			
			FadeIn("harlequin_2", 0.5f);
			_harlequinAnimator.enabled = true;
			_harlequinAnimator.Play("Loc_07_harlequin");
			
			// Set inside the timer, so the dialog-end flag appears 1 s after the click, unlike
			// "loc07_harlequin_bush2" below.
			GamepointManager.Instance.Check("loc07_dialog_end");
		});
		Gamepoint.Check("loc07_harlequin_bush2");
	}


	/// <summary>
	/// Hides the harlequin, makes Loc_10 reachable in the pathfinder and then moves there.
	/// </summary>
	public void HarlequinBasket()
	{
		FadeOut("harlequin_2", 0.5f);

		UIController.Instance.pathfind.MakeLocationAvaliable("Loc_10");
		UIController.Instance.GoTo("Loc_10");
	}

	public void BbtFontan()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_Loc07_GO_Loc_11_BBT");
	}

	/// <summary>
	/// Runs only when Loc_07 is the loaded level and no zoom is open, since the zoom classes give
	/// their own hints. The steps are grouped by zoom: "zn_01" to "zn_04" point the player at zooms
	/// 1 to 4, and MapHint.HintMap is the fallback.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (Application.loadedLevelName == "Loc_07" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
		{
			if (!Gamepoint.Checked("loc07_add_Item_cristal_2"))
			{
				UIHintController.Instance.Hint("ITEM_Cristal");
				return;
			}


			// Reached only when the crystal flag is set, because the step above returns otherwise.
			if (Gamepoint.Checked("loc07_add_Item_cristal_2") && !Gamepoint.Checked("loc07_harlequin_bush1"))
			{
				UIHintController.Instance.Hint("Click_ClickBush1");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_harlequin_bush1") && !Gamepoint.Checked("loc07_harlequin_bush2"))
			{
				UIHintController.Instance.Hint("Click_ClickBush2");
				return;
			}
			
			
			// Example: crystal taken and both bushes clicked, so the dialog flag is set. With no
			// basket flag, "GO_WOW_harlequin" is shown.
			if (Gamepoint.Checked("loc07_dialog_end") && !Gamepoint.Checked("loc07_harlequin_Basket"))
			{
				UIHintController.Instance.Hint("GO_WOW_harlequin");
				return;
			}
			//-------------
			//zn_1
			if (Gamepoint.Checked("loc07_harlequin_Basket") && !Gamepoint.Checked("loc07_zm01_add_item_CoolRibon"))
			{
				UIHintController.Instance.Hint("zn_01");
				return;
			}
			
			
			if (Gamepoint.Checked("loc08_HO_WIN_Add_Item_chisel") && !Gamepoint.Checked("loc07_zm01_used_Item_bike_emblem"))
			{
				UIHintController.Instance.Hint("zn_01");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_zm01_used_Item_bike_emblem") && !Gamepoint.Checked("loc07_zm01_add_item_fabric"))
			{
				UIHintController.Instance.Hint("zn_01");
				return;
			}
			//----------------------
			//zn_2
			
			
			if (Gamepoint.Checked("loc09_zm01_add_Item_banknote") && !Gamepoint.Checked("loc07_zm02_used_Item_banknote"))
			{
				UIHintController.Instance.Hint("zn_02");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_zm02_used_Item_banknote") && !Gamepoint.Checked("loc07_zm02_add_item_dressDesign"))
			{
				UIHintController.Instance.Hint("zn_02");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_zm04_add_item_WateringPot") && !Gamepoint.Checked("loc07_zm02_used_Item_net"))
			{
				UIHintController.Instance.Hint("zn_02");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_zm02_used_Item_net") && !Gamepoint.Checked("loc07_zm02_add_item_hoopNet"))
			{
				UIHintController.Instance.Hint("zn_02");
				return;
			}
			//--------------
			//zn_3
			
			
			if (!Gamepoint.Checked("loc07_zm03_add_item_BrideEmblem"))
			{
				// No prerequisite flag is needed. Zoom 3 is hinted whenever its emblem is still
				// there and no earlier step matched.
				UIHintController.Instance.Hint("zn_03");
				return;
			}
			
			
			if (Gamepoint.Checked("loc08_ZT_Magnet_add_LongMagnet") && !Gamepoint.Checked("loc07_zm03_used_Item_LongMagnet"))
			{
				UIHintController.Instance.Hint("zn_03");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_zm03_used_Item_LongMagnet") && !Gamepoint.Checked("loc07_zm03_add_item_SouvenirKey"))
			{
				UIHintController.Instance.Hint("zn_03");
				return;
			}
			
			//-----------------------
			//zn_4
			
			
			if (!Gamepoint.Checked("loc07_ZT_Coin_add_Item_coin"))
			{
				UIHintController.Instance.Hint("zn_04");
				return;
			}
			
			
			if (Gamepoint.Checked("loc09_zm03_add_Item_wateringPotEmpty") && !Gamepoint.Checked("loc07_zm04_add_item_WateringPot"))
			{
				UIHintController.Instance.Hint("zn_04");
				return;
			}
			
			
			if (Gamepoint.Checked("loc07_zm04_add_item_WateringPot") && !Gamepoint.Checked("loc07_zm04_add_item_WateringPot"))
			{
				UIHintController.Instance.Hint("zn_04");
				return;
			}
			//------------------
			
			
			MapHint.HintMap("Loc_07");
				
			
		}
	}
}

#endregion

#region ZOOM

/// <summary>
/// Логика зума в локации.
/// </summary>
public class Loc_07_z1_Bike : ZoomBase
{
	/// <summary>
	/// Pick-up handlers that only set the flags Hint and Loc_07's chain read.
	/// </summary>
	public void AddItemCoolRibon() { Gamepoint.Check("loc07_zm01_add_item_CoolRibon"); }
	public void AddItemFabric() { Gamepoint.Check("loc07_zm01_add_item_fabric"); }
	
	/// <summary>
	/// With the emblem on the cursor, the item is destroyed at once and the rose fades in. After 1
	/// s the lock and closed sprites fade out, the open one fades in, and the flag is set. During
	/// that second Hint still sees the emblem as unused.
	/// </summary>
	public void UsedItemBikeEmblem()
	{
		if (CursorItem("Item_bike_emblem"))
		{
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			
			FadeIn("z1_rose", 0.5f);
			
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_use_rose");
			AddTimer(1f, () =>
			{
				FadeOut("z1_rose", 0.5f);
				FadeOut("z1_lock_up", 0.5f);
				FadeOut("z1_close", 0.5f);
				
				FadeIn("z1_open", 0.5f);
				
				Gamepoint.Check("loc07_zm01_used_Item_bike_emblem");
				AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_basket_opens");
			});
		}
		else
		{
			if (!Gamepoint.Checked("loc07_zm01_used_Item_bike_emblem"))
			{
				
				UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm01_use_Item_bike_emblem");
			}
		}
	}
	/// <summary>
	/// Hint chain for zoom 1, checked in order, with the close-zoom text when all steps are done.
	/// The emblem step also needs the chisel flag from location 08's hidden-object win.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (!Gamepoint.Checked("loc07_zm01_add_item_CoolRibon"))
		{
			UIHintController.Instance.Hint("ITEM_CoolRibon");
			return;
		}


		if (Gamepoint.Checked("loc08_HO_WIN_Add_Item_chisel") && !Gamepoint.Checked("loc07_zm01_used_Item_bike_emblem"))
		{
			UIHintController.Instance.HintInventory("Item_bike_emblem", "USE_BikeEmblem");
			return;
		}


		if (Gamepoint.Checked("loc07_zm01_used_Item_bike_emblem") && !Gamepoint.Checked("loc07_zm01_add_item_fabric"))
		{
			UIHintController.Instance.Hint("ITEM_Fabric");
			return;
		}

		UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");


	}
}
#endregion
#region ZOOM

/// <summary>
/// Логика зума в локации.
/// </summary>
public class Loc_07_z2_Newspaper : ZoomBase
{ 
	
	/// <summary>
	/// Used for both the money and water clips. It is enabled only while a clip plays and disabled
	/// by the timers or by the pick-up handlers.
	/// </summary>
	[SerializeField] private Animator _animatorMoney;
	/// <summary>
	/// Activated in Start if the net flag was already set, so re-entering the zoom keeps the
	/// watered state.
	/// </summary>
	[SerializeField] private GameObject _flower;

	/// <summary>
	/// base.Start() runs before the flower check.
	/// </summary>
	void Start()
	{
		base.Start();
		if (Gamepoint.Checked("loc07_zm02_used_Item_net"))
		{
			_flower.SetActive(true);
		}
	}


	/// <summary>
	/// Flag set first, then the money clip plays with control off for 2.7 s, after which the
	/// animator is disabled and control is restored.
	/// </summary>
	public void UsedItemBanknote()
	{
		if (CursorItem("Item_banknote"))
		{
			Gamepoint.Check("loc07_zm02_used_Item_banknote");
			
			
			
			_animatorMoney.enabled = true;
			_animatorMoney.Play("Loc_07_zm2_money");
			
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_use_money");
			
			UIController.Instance.controlEnabled = false;
			
			AddTimer(2.7f, () =>
			{
				_animatorMoney.enabled = false;
				
				UIController.Instance.controlEnabled = true;
			});
		}
		else
		{
			if (!Gamepoint.Checked("loc07_zm02_used_Item_banknote"))
			{
				
				UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm02_use_Item_banknote");
			}
		}
	}


	/// <summary>
	/// Disables the animator so picking up the design stops the money clip even if it is still
	/// running.
	/// </summary>
	public void AddItemDressDesign()
	{
		_animatorMoney.enabled = false;

		Gamepoint.Check("loc07_zm02_add_item_dressDesign");
	}

	/// <summary>
	/// Accepts the cursor item named "Item_WateringPot". Over 3 s with control off, "z2_net2"
	/// starts fading in at 0.5 s over 2 s, and the water clip plays. The item is destroyed at the
	/// end of the branch.
	/// </summary>
	public void UsedItemNet()
	{
		if (CursorItem("Item_WateringPot"))
		{
			AddTimer(0.5f, () =>
			{
				FadeIn("z2_net2", 2f);
			});

			

			_animatorMoney.enabled = true;
			_animatorMoney.Play("Loc_07_zm2_water");
			
			
			Gamepoint.Check("loc07_zm02_used_Item_net");

			UIController.Instance.controlEnabled = false;
			AddTimer(3f, () =>
			{
				_animatorMoney.enabled = false;
				UIController.Instance.controlEnabled = true;
			});
			AudioManager.Instance.CreateSoundAudioSource("audio/use_water_bucket_full");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();

		}
		else
		{
			if (!Gamepoint.Checked("loc07_zm02_used_Item_net"))
			{
				
				UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm02_use_Item_net");
			}
		}
	}


	/// <summary>
	/// A 0 s fade hides "z2_net" at once. Disabling the animator first stops any water clip still
	/// running.
	/// </summary>
	public void AddItemNet()
	{
		_animatorMoney.enabled = false;

		FadeOut("z2_net", 0f);
		
		Gamepoint.Check("loc07_zm02_add_item_hoopNet");
	}

	/// <summary>
	/// Turns UIController control back on.
	/// </summary>
	public void EndAnim()
	{
		UIController.Instance.controlEnabled = true;
	}

	/// <summary>
	/// A coin on the cursor is dropped, not destroyed, and a refusal text is shown. Any other
	/// cursor state does nothing.
	/// </summary>
	public void BbtCoin()
	{
		if (CursorItem("Item_coin"))
		{
			UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
			UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm02_use_Item_wrongTheCoin");
		}
	}

	public void BbtGlass()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm02_BBT_glass");
	}

	/// <summary>
	/// Hint chain for zoom 2: banknote use, design pick-up, watering-pot use and net pick-up, in
	/// that order, with the close-zoom text when all are done.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (Gamepoint.Checked("loc09_zm01_add_Item_banknote")&& !Gamepoint.Checked("loc07_zm02_used_Item_banknote"))
		{
			UIHintController.Instance.HintInventory("Item_banknote","USE_Banknote");
			return;
		}


		if (Gamepoint.Checked("loc07_zm02_used_Item_banknote") && !Gamepoint.Checked("loc07_zm02_add_item_dressDesign"))
		{
			UIHintController.Instance.Hint("ITEM_DressDesign");
			return;
		}
		if (Gamepoint.Checked("loc07_zm04_add_item_WateringPot") && !Gamepoint.Checked("loc07_zm02_used_Item_net"))
		{
			UIHintController.Instance.HintInventory("Item_WateringPot","USE_Net");
			return;
		}


		if (Gamepoint.Checked("loc07_zm02_used_Item_net") && !Gamepoint.Checked("loc07_zm02_add_item_hoopNet"))
		{
			UIHintController.Instance.Hint("ITEM_Net");
			return;
		}

		UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");


	}
}
#endregion

#region ZOOM

/// <summary>
/// Логика зума в локации.
/// </summary>
public class Loc_07_z3_Drain : ZoomBase
{
	/// <summary>
	/// Enabled when the magnet is used and disabled again on the key pick-up.
	/// </summary>
	[SerializeField] private Animator _animatorKey;
	
	public void AddItemBrideEmblem() { Gamepoint.Check("loc07_zm03_add_item_BrideEmblem"); }
	/// <summary>
	/// Stops the key animator before setting the flag.
	/// </summary>
	public void AddItemSouvenirKey()
	{
		_animatorKey.enabled = false; Gamepoint.Check("loc07_zm03_add_item_SouvenirKey"); 
	}


	/// <summary>
	/// Plays the key clip, sets the flag, destroys the magnet and turns control off. No timer is
	/// scheduled, and within this class only EndAnim turns control back on.
	/// </summary>
	public void UsedItemLongMagnet()
	{
		if (CursorItem("Item_longMagnet"))
		{
			_animatorKey.enabled = true;
			_animatorKey.Play("Loc_07_z3_Drain_Key");
			
			Gamepoint.Check("loc07_zm03_used_Item_LongMagnet");
			
			AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_use_magnet");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			UIController.Instance.controlEnabled = false;
		}
		else
		{
			if (!Gamepoint.Checked("loc07_zm03_used_Item_LongMagnet"))
			{
				UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm03_use_Item_LongMagnet");
			}
		}
	}
	
	public void EndAnim()
	{
		UIController.Instance.controlEnabled = true;
	}

	/// <summary>
	/// Hint chain for zoom 3: emblem, then magnet use once the magnet flag is set, then key, then
	/// the close-zoom text.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (!Gamepoint.Checked("loc07_zm03_add_item_BrideEmblem"))
		{
			UIHintController.Instance.Hint("ITEM_BrideEmblem");
			return;
		}


		if (Gamepoint.Checked("loc08_ZT_Magnet_add_LongMagnet") && !Gamepoint.Checked("loc07_zm03_used_Item_LongMagnet"))
		{
			UIHintController.Instance.HintInventory("Item_longMagnet","USE_LongMagnet");
			return;
		}


		if (Gamepoint.Checked("loc07_zm03_used_Item_LongMagnet") && !Gamepoint.Checked("loc07_zm03_add_item_SouvenirKey"))
		{
			UIHintController.Instance.Hint("ITEM_SouvenirKey");
			return;
		}
		
		UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");

	}
}
#endregion

#region ZOOM

/// <summary>
/// Логика зума в локации.
/// </summary>
public class Loc_07_z4_Fountain : ZoomBase
{ 
	/// <summary>
	/// Enabled for the can clip after the empty pot is used, and disabled after 3.6 s or on
	/// pick-up.
	/// </summary>
	[SerializeField] private Animator _animZmWateringPot;
	/// <summary>
	/// Deactivated when the filled pot is picked up.
	/// </summary>
	[SerializeField] private GameObject _partWater;
	[SerializeField] private ParticleSystem _particle;
	/// <summary>
	/// Its left-click handler is called when the fill timer ends, so the pick-up runs as if the
	/// player had clicked it.
	/// </summary>
	[SerializeField] private ItemBase _ItemAddWateringPot;

	/// <summary>
	/// Shows or hides the particle system's GameObject.
	/// </summary>
	public void ParticleEnable(bool enable)
	{
		_particle.gameObject.SetActive(enable);
	}
	
	
	
	public void AddItemCoinZt()
	{
		Gamepoint.Check("loc07_ZT_Coin_add_Item_coin");
	}

	public void AddItemWetMitten()
	{
		Gamepoint.Check("loc07_zm04_add_item_WetMitten");
	}


	/// <summary>
	/// Stops the can animator, sets the pick-up flag and hides the water part.
	/// </summary>
	public void AddItemWateringPot()
	{
		_animZmWateringPot.enabled = false;

		Gamepoint.Check("loc07_zm04_add_item_WateringPot");

		_partWater.SetActive(false);

	}

	/// <summary>
	/// The inner flag guard means the empty pot is used only once. After 3.6 s of locked control,
	/// the animator is disabled and the filled pot is picked up through its click handler, which
	/// normally reaches AddItemWateringPot.
	/// </summary>
	public void UseItemWateringPotEmpty()
	{
		if (CursorItem("Item_WateringPotEmpty"))
		{
			if (!Gamepoint.Checked("loc07_zm04_used_Item_WateringPotEmpty"))
			{
				FadeIn("z4_watering_can", 0.5f);
				_animZmWateringPot.enabled = true;
				_animZmWateringPot.Play("Loc_07_z4_Fountain_Can");
				AudioManager.Instance.CreateSoundAudioSource("audio/Location_7_use_watering_can");
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();

				Gamepoint.Check("loc07_zm04_used_Item_WateringPotEmpty");

				UIController.Instance.controlEnabled = false;
				AddTimer(3.6f, () =>
				{
					UIController.Instance.controlEnabled = true;
					_animZmWateringPot.enabled = false;
					_ItemAddWateringPot.OnLeftPointerClick();
				});
			}
		}
		else
		{
			if (!Gamepoint.Checked("loc07_zm04_used_Item_WateringPotEmpty"))
			{
				UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm04_use_Item_WateringPotEmpty");

			}
		}
	}

	/// <summary>
	/// Either net on the cursor is dropped back and the same refusal text is shown. Other items are
	/// ignored.
	/// </summary>
	public void BbtNet()
	{
		
		if (CursorItem("Item_net"))
		{
			UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
			UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm04_use_Item_wrongTheNet");
		}
		else if (CursorItem("Item_hoopNet"))
		{
			UIController.Instance.UIInventoryController.CurrentPickedObject.Drop();
			UIController.Instance.UIBBTController.ShowBBT("id_loc07_zm04_use_Item_wrongTheNet");
		}
	}


	/// <summary>
	/// Hint chain for zoom 4: coin, then empty-pot use once that pot's flag is set, then the
	/// close-zoom text.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (!Gamepoint.Checked("loc07_ZT_Coin_add_Item_coin"))
		{
			UIHintController.Instance.Hint("ITEM_Coin_zt");
			return;
		}

		
		if (Gamepoint.Checked("loc09_zm03_add_Item_wateringPotEmpty") && !Gamepoint.Checked("loc07_zm04_add_item_WateringPot"))
		{
			UIHintController.Instance.HintInventory("Item_WateringPotEmpty", "USE_WateringPotEmpty");
			return;
		}


		if (Gamepoint.Checked("loc07_zm04_add_item_WateringPot") && !Gamepoint.Checked("loc07_zm04_add_item_WateringPot"))
		{
			UIHintController.Instance.Hint("ITEM_WateringPot");
			return;
		}

		UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
		
	}

}
#endregion
#endregion




#region LOC08

#region LOCATION

/// <summary>
/// Location 08 scene logic. It grants hidden-object rewards on return, shows particles over the
/// hidden-object entry when a round is pending, and runs the location hint chain.
/// </summary>
public class Loc_08 : LocationBase
{
	
	/// <summary>
	/// Shown while a hidden-object round can be played: after the key is used and before the first
	/// win, or after the dress and before the second win.
	/// </summary>
	[SerializeField] private GameObject _hoParticles;


	/// <summary>
	/// The particle choice below runs synchronously, and the 0.05 s timers run after it, so a
	/// reward grant there hides particles set earlier. Example: first round won, dress flag unset,
	/// so the else branch hides particles and the timer then grants "Item_bike_emblem".
	/// </summary>
	void Start()
	{
		base.Start();


		AddTimer(0.05f, () =>
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_05_back");
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_space_fx_2", 20f, 30f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20f, 30f);
            
		});


		AddTimer(0.05f, () =>
		{
			// The second test reads the flag "AddingItemAfterHoMg_" plus the item name, so each
			// reward is granted only while that flag is unset.
			if (Gamepoint.Checked("loc08_HO_01_WIN") && !Gamepoint.Checked("AddingItemAfterHoMg_Item_bike_emblem"))
			{
				 AddingItemAfterHoMg("Item_bike_emblem", "loc08_HO_WIN_Add_Item_chisel");
				 SwitchHoParticlesActive();
			}
			
			if (Gamepoint.Checked("loc08_HO_02_WIN") && !Gamepoint.Checked("AddingItemAfterHoMg_Item_canLight"))
			{
				AddingItemAfterHoMg("Item_canLight", "loc08_HO_WIN_Add_Item_candlelighter");
				SwitchHoParticlesActive();
			}
		});

		if (Gamepoint.Checked("loc08_zm02_used_Item_souvenirKey") && !Gamepoint.Checked("loc08_HO_01_WIN"))
		{
			SwitchHoParticlesActive(true);
		}
		else if (Gamepoint.Checked("loc09_ADD_item_Dress") && !Gamepoint.Checked("loc08_HO_02_WIN"))
		{
			SwitchHoParticlesActive(true);
		}
		else
		{
			SwitchHoParticlesActive();
		}
		
	}

	

	public void NoHoBbt()
	{

	}

	/// <summary>
	/// With no argument the default false is used, so SwitchHoParticlesActive() hides the
	/// particles.
	/// </summary>
	public void SwitchHoParticlesActive(bool active = false)
	{
		if(active)
			_hoParticles.SetActive(true);
		else
			_hoParticles.SetActive(false);

	}

	/// <summary>
	/// Runs only in the Loc_08 level with no zoom open. Steps send the player to zoom 1 ("zn_1") or
	/// zoom 2 ("zn_2"), to either hidden-object round, or to the shop-door game, and
	/// MapHint.HintMap is the fallback.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (Application.loadedLevelName == "Loc_08" && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
		{

			if (!Gamepoint.Checked("loc08_zm01_add_item_zt_magnet"))
			{
				UIHintController.Instance.Hint("zn_1");
				return;
			}


			if (!Gamepoint.Checked("loc08_zm01_Click_Bag"))
			{
				UIHintController.Instance.Hint("zn_1");
				return;
			}

			// The first half is always true here, because the step above returns while the bag
			// flag is unset.
			if (Gamepoint.Checked("loc08_zm01_Click_Bag") && !Gamepoint.Checked("loc08_zm01_add_Item_nailfile"))
			{
				UIHintController.Instance.Hint("zn_1");
				return;
			}


			if (Gamepoint.Checked("loc09_zm03_add_Item_cord") && !Gamepoint.Checked("loc08_zm01_used_Item_cord"))
			{
				UIHintController.Instance.Hint("zn_1");
				return;
			}


			if (Gamepoint.Checked("loc08_zm01_used_Item_cord") && !Gamepoint.Checked("loc08_zm01_add_Item_mitten"))
			{
				UIHintController.Instance.Hint("zn_1");
				return;
			}
			//------------
			//zn_2
			
			
			if (Gamepoint.Checked("loc07_zm03_add_item_SouvenirKey") && !Gamepoint.Checked("loc08_zm02_used_Item_souvenirKey"))
			{
				UIHintController.Instance.Hint("zn_2");
				return;
			}
			
			// Matches the case in which Start shows the particles for the first round.
			if (Gamepoint.Checked("loc08_zm02_used_Item_souvenirKey") && !Gamepoint.Checked("loc08_HO_01_WIN"))
			{
				UIHintController.Instance.Hint("GO_HO_1");
				return;
			}
//-----------------
//zn_3
			
			if (Gamepoint.Checked("loc09_ADD_item_Dress") && !Gamepoint.Checked("loc08_HO_02_WIN"))
			{
				UIHintController.Instance.Hint("GO_HO_2");
				return;
			}
//-----------------
			if (!Gamepoint.Checked("loc08_MG_DressShopDoor_WIN"))
			{
				UIHintController.Instance.Hint("GO_MG_ShopDoor");
				return;
			}
			
			
			
			MapHint.HintMap("Loc_08");
		}
	}
}

#endregion

#region HO

/// <summary>
/// Hidden-object scene controller. It starts ambience and chooses which object set is shown.
/// </summary>
public class Loc_08_HO : MonoBehaviourEx
{
	[SerializeField] private GameObject _setHO_01;
	[SerializeField] private GameObject _setHO_02;

	/// <summary>
	/// The second set replaces the first only after the first round is won and the dress flag is
	/// set. Otherwise both keep their scene state.
	/// </summary>
	void Start()
	{
		AddTimer(0.05f, () =>
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_06_back");
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_squeak", 20f, 30f);
            AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20f, 30f);
            
		});

		if (GamepointManager.Instance.Checked("loc08_HO_01_WIN") && GamepointManager.Instance.Checked("loc09_ADD_item_Dress"))
		{
			_setHO_01.SetActive(false);
			_setHO_02.SetActive(true);
		}
	}
	
	/// <summary>
	/// Hides the hidden-object UI and shows the inventory UI again.
	/// </summary>
	public void Exit()
	{
		UIController.Instance.UIHOController.gameObject.SetActive(false);
		UIController.Instance.UIInventoryController.gameObject.SetActive(true);
	}
}
#endregion
#endregion
