/*
 * Runs a zoomed table scene as a chain of puzzle steps whose progress is kept entirely in
 * Gamepoint flags, so a reopened zoom can rebuild its state from them. The player places a tiara
 * and a veil in either order, and the second one reveals the powder box and plays the book
 * animation. Flowers then unlock five clicks. Each click plays one animator and sets its flag, and
 * the click that completes all five makes the tiara blink. The powder box and the finished veil
 * are one-shot pickups. Hint walks the same flags in puzzle order.
 */
using UnityEngine;

public class Loc_01_z3_Table : ZoomBase
{
    /// <summary>
    /// One animator per flower click method: AddFlowerAnim_00 drives _animZmTableFl_0, and so on.
    /// Each animator is enabled only just before its clip is played.
    /// </summary>
    [SerializeField] private Animator _animZmTableFl_0;
    [SerializeField] private Animator _animZmTableFl_1;
    [SerializeField] private Animator _animZmTableFl_2;
    [SerializeField] private Animator _animZmTableFl_3;
    [SerializeField] private Animator _animZmTableFl_4;
    /// <summary>
    /// The book animator is played when both the tiara and the veil have been used, and it is
    /// stopped by Start and by AddPowderBox.
    /// </summary>
    [SerializeField] private Animator _animZmTableBook;
    [SerializeField] private Animator _animZmTiaraBlick;

    /// <summary>
    /// When the zoom opens after both items were already placed, the book animator is stopped
    /// instead of being left running.
    /// </summary>
    void Start()
    {
        base.Start();
        if(Gamepoint.Checked("loc01_zm03_used_item_tiara") &&
            Gamepoint.Checked("loc01_zm03_used_item_veil"))
        {
            _animZmTableBook.Stop();
        }
    }

	/// <summary>
	/// Handles whichever of the two items is on the cursor. Each branch sets its own flag before
	/// checking both flags, so the reveal runs on the second item whatever the order. For example,
	/// veil first sets only the veil flag, and a later tiara then finds both flags set.
	/// </summary>
	public void UseVeilAnDtiara()
	{
		if (CursorItem("Item_tiara")) 
        {
            AudioManager.Instance.CreateSoundAudioSource("audio/use_tiara",0.8f, false);
			UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_used_item_tiara");
            FadeIn("z3_tiara",0.5f);
			FadeIn("t_h_tiara",0.5f);
			Gamepoint.Check("loc01_zm03_used_item_tiara");
			// The held item is destroyed only after its flag is set, so the item cannot be used
			// here again.
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			if (Gamepoint.Checked("loc01_zm03_used_item_tiara") && 
                Gamepoint.Checked("loc01_zm03_used_item_veil")) 
            {
				// Player input is switched off here, and this method does not switch it back on.
				UIController.Instance.controlEnabled = false;
                FadeIn("z3_puff_box_closed",0.5f);
				_animZmTableBook.Play("Loc_1_zm3_book_scl");
				FadeIn("t_p_sxem_2",0.5f);
				FadeOut("t_p_sxem",0.5f);
				FadeIn("t_puff_box", 0.5f);
				FadeIn("z3_p_4", 0.5f);
				AudioManager.Instance.CreateSoundAudioSource("audio/Loc_1_magazine",0.8f, false);
			}
		}
		else if (CursorItem("Item_veil")) 
        {
            AudioManager.Instance.CreateSoundAudioSource("audio/use_veil",0.8f, false);
			UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_used_item_veil");
			FadeIn("t_h_bridal_veil",0.5f);
			FadeIn("z3_bridal_veil_2",0.5f);
			Gamepoint.Check("loc01_zm03_used_item_veil");
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			if (Gamepoint.Checked("loc01_zm03_used_item_tiara") && 
                Gamepoint.Checked("loc01_zm03_used_item_veil")) 
            {
                FadeIn("z3_puff_box_closed",0.5f);
				UIController.Instance.controlEnabled = false;
                FadeIn("z3_puff_box_closed",0.5f);
				_animZmTableBook.Play("Loc_1_zm3_book_scl");
				FadeIn("t_p_sxem_2",0.5f);
				FadeOut("t_p_sxem",0.5f);
				FadeIn("t_puff_box", 0.5f);
				FadeIn("z3_p_4", 0.5f);
				AudioManager.Instance.CreateSoundAudioSource("audio/Loc_1_magazine",0.8f, false);
			}
		}
		else if (!Gamepoint.Checked("loc01_zm03_used_item_tiara") || 
                 !Gamepoint.Checked("loc01_zm03_used_item_veil")) 
        {
			UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_use_item_Veil_Tiara");			
		}
	}
	
	/// <summary>
	/// Using the flowers sets the flag that unlocks the five click methods below. Without flowers
	/// in hand and before they are used, a prompt asks for them.
	/// </summary>
	public void UseFlower()
	{	
		if (CursorItem("Item_flowers")) 
        {
            AudioManager.Instance.CreateSoundAudioSource("audio/use_flowers",0.8f, false);
			UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_used_item_flowers");
			FadeIn("t_flower", 0.5f);
			Gamepoint.Check("loc01_zm03_used_item_flowers");
			// With i running from 0 to 4, this fades in z3_t_flower_0 through z3_t_flower_4, one
			// object per later click.
			for (int i=0; i<5; i++) 
            {
				FadeIn("z3_t_flower_"+i, 0.5f);
			}
			UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
		}
		else if(!Gamepoint.Checked("loc01_zm03_used_item_flowers"))
        {
			UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_zm03_use_item_flowers");
		}
        else if (Gamepoint.Checked("loc01_zm03_used_item_flowers") && 
                 !Gamepoint.Checked("loc01_zm03_add_anim_flowers_01") || 
                 !Gamepoint.Checked("loc01_zm03_add_anim_flowers_02") ||
                 !Gamepoint.Checked("loc01_zm03_add_anim_flowers_03") ||
                 !Gamepoint.Checked("loc01_zm03_add_anim_flowers_04") ||
                 !Gamepoint.Checked("loc01_zm03_add_anim_flowers_05")
                 )
        {
			UIController.Instance.UIBBTController.ShowBBT("id_Loc_01_zm03_used_item_flowers");
		}
	}

	/// <summary>
	/// Each of the five click methods is guarded by its own flag, so repeat clicks do nothing. The
	/// flag suffix is one higher than the method suffix, so AddFlowerAnim_00 sets the _01 flag.
	/// Only the first two methods also swap their t_flower_N objects.
	/// </summary>
	public void AddFlowerAnim_00()
	{
		if (!Gamepoint.Checked("loc01_zm03_add_anim_flowers_01")) 
        {
			_animZmTableFl_0.enabled = true;
			_animZmTableFl_0.Play("Loc_1_zm3_fl_decElement_0");
			Gamepoint.Check("loc01_zm03_add_anim_flowers_01");
			FadeOut("t_flower_1",0.5f);
			FadeOut("t_flower_1_shadow", 0.5f);
			FadeIn("t_h_flower_1",0.5f);	
			// AddFlowerT is called after this click's flag is set, so if this is the last of the
			// five clicks, that check already sees all five flags.
			AddFlowerT();
			AudioManager.Instance.CreateSoundAudioSource("audio/use_flower",0.8f, false);
		}
	}
	
	/// <summary>
	/// The same pattern as AddFlowerAnim_00, using animator 1 and the _02 flag.
	/// </summary>
	public void AddFlowerAnim_01()
	{
		if (!Gamepoint.Checked("loc01_zm03_add_anim_flowers_02")) 
        {
			_animZmTableFl_1.enabled = true;
			_animZmTableFl_1.Play("Loc_1_zm3_fl_decElement_1");
			Gamepoint.Check("loc01_zm03_add_anim_flowers_02");
			FadeOut("t_flower_2",0.5f);
			FadeOut("t_flower_2_shadow", 0.5f);
			FadeIn("t_h_flower_2",0.5f);	
			AddFlowerT();
			AudioManager.Instance.CreateSoundAudioSource("audio/use_flower",0.8f, false);
		}
	}
	
	/// <summary>
	/// The same pattern using animator 2 and the _03 flag, but with no object fades.
	/// </summary>
	public void AddFlowerAnim_02()
	{
		if (!Gamepoint.Checked("loc01_zm03_add_anim_flowers_03")) 
        {
			_animZmTableFl_2.enabled = true;
			_animZmTableFl_2.Play("Loc_1_zm3_fl_decElement_2");
			Gamepoint.Check("loc01_zm03_add_anim_flowers_03");	
			AddFlowerT();
			AudioManager.Instance.CreateSoundAudioSource("audio/use_flower",0.8f, false);
		}
	}
	
	/// <summary>
	/// The same pattern using animator 3 and the _04 flag.
	/// </summary>
	public void AddFlowerAnim_03()
	{
		if (!Gamepoint.Checked("loc01_zm03_add_anim_flowers_04")) 
        {
			_animZmTableFl_3.enabled = true;
			_animZmTableFl_3.Play("Loc_1_zm3_fl_decElement_3");
			Gamepoint.Check("loc01_zm03_add_anim_flowers_04");
			AddFlowerT();
			AudioManager.Instance.CreateSoundAudioSource("audio/use_flower",0.8f, false);
		}
	}

	/// <summary>
	/// The same pattern using animator 4 and the _05 flag.
	/// </summary>
	public void AddFlowerAnim_04()
	{
		if (!Gamepoint.Checked("loc01_zm03_add_anim_flowers_05")) 
        {
			_animZmTableFl_4.enabled = true;
			_animZmTableFl_4.Play("Loc_1_zm3_fl_decElement_4");
			Gamepoint.Check("loc01_zm03_add_anim_flowers_05");
			AddFlowerT();
			AudioManager.Instance.CreateSoundAudioSource("audio/use_flower",0.8f, false);
		}
	}
	
	/// <summary>
	/// Does nothing until all five flower flags are set. The five click methods call it, so the
	/// completion runs on whichever click sets the last flag.
	/// </summary>
	public void AddFlowerT()
	{
        if (Gamepoint.Checked("loc01_zm03_add_anim_flowers_01") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_02") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_03") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_04") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_05"))
        {
            // Input is off from this point, the tiara starts blinking 0.5 seconds later, and input
            // comes back at 1.5 seconds, a second after the blink begins.
            UIController.Instance.controlEnabled = false;
            AddTimer(0.5f, () => {
                _animZmTiaraBlick.enabled = true;
			    _animZmTiaraBlick.Play("Loc_1_zm3_Tiara_blink");
            });
            AddTimer(1.5f, () => {
                UIController.Instance.controlEnabled = true;
            });
			UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_used_AddFlowerT");
			FadeOut("t_flower", 0.5f);
			FadeIn("t_h_flower", 0.5f);
		}
	}

	/// <summary>
	/// A one-shot pickup of the powder box. It stops the book animation, hides the closed box and
	/// sets its flag. After 1.5 seconds it starts tutorial step 4.
	/// </summary>
	public void AddPowderBox()
	{
		if(!Gamepoint.Checked("loc01_zm03_add_item_powder_box"))
        {
			_animZmTableBook.Stop();
			FadeOut("z3_puff_box_closed",0.5f);
			Gamepoint.Check("loc01_zm03_add_item_powder_box");
			AddTimer(1.5f, () => { 
				UIController.Instance.UITutorial.StartTutorialStep(4);
			});
		}
	}

	/// <summary>
	/// A one-shot pickup of the finished veil. It turns off the tiara blink animator, hides the
	/// overlays for the head, tiara, veil and flowers, and sets its flag. The zoom closes 0.5
	/// seconds later, after the fades of 0.5 seconds have had time to run.
	/// </summary>
	public void AddReadyVeil()
	{
		if(!Gamepoint.Checked("loc01_zm03_add_item_tiaraAnDveil"))
        {
			_animZmTiaraBlick.enabled = false;
			FadeOut("t_h_bridal_veil",0.5f);
			FadeOut("t_h_tiara",0.5f);
			FadeOut("t_h_head",0.5f);
			FadeOut("t_h_flower",0.5f);
			FadeOut("t_flower",0.5f);
			Gamepoint.Check("loc01_zm03_add_item_tiaraAnDveil");
			AddTimer(0.5f, () => {
				UIController.Instance.UiZoomController.ButtonCloseZoom();
			});
		}
	}

    public void BbtMagazine()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_BbtMagazine_1");
    }

    public void BbtMagazine2()
    {
        UIController.Instance.UIBBTController.ShowBBT("id_loc01_zm03_BbtMagazine_2");
    }

    public void BbtPillow()
    {
    }

    /// <summary>
    /// The first branch that matches gives the hint, so the order of the branches follows the
    /// puzzle. The tiara and veil hints appear only once the item was picked up in another zoom and
    /// has not been used here yet.
    /// </summary>
    protected override void Hint(object sender, System.EventArgs e)
    {
        if (Gamepoint.Checked("loc01_zm01_add_item_tiara") && 
            !Gamepoint.Checked("loc01_zm03_used_item_tiara"))
        {
            UIHintController.Instance.HintInventory("Item_tiara", "USE_tiaraAnDveil");
        }
        else if (Gamepoint.Checked("loc01_zm02_add_item_veil") &&
            !Gamepoint.Checked("loc01_zm03_used_item_veil"))
        {
            UIHintController.Instance.HintInventory("Item_veil", "USE_tiaraAnDveil");
        }
        else if (Gamepoint.Checked("loc01_zm03_used_item_tiara") && 
            Gamepoint.Checked("loc01_zm03_used_item_veil") &&
            !Gamepoint.Checked("loc01_zm03_add_item_powder_box"))
        {
            // Both items are placed, so the hint now points at the revealed powder box.
            UIHintController.Instance.Hint("ITEM_powder_box");
        }
        else if (Gamepoint.Checked("loc01_MG_01_Win") && !Gamepoint.Checked("loc01_zm03_used_item_flowers"))
        {
            UIHintController.Instance.HintInventory("Item_flowers", "USE_flower");
        }

        else if (Gamepoint.Checked("loc01_zm03_used_item_flowers") &&
            !Gamepoint.Checked("loc01_zm03_add_anim_flowers_01"))
        {
            UIHintController.Instance.Hint("Click_add_flower_0");
        }
        else if (Gamepoint.Checked("loc01_zm03_used_item_flowers") &&
            !Gamepoint.Checked("loc01_zm03_add_anim_flowers_02"))
        {
            UIHintController.Instance.Hint("Click_add_flower_1");
        }
        else if (Gamepoint.Checked("loc01_zm03_used_item_flowers") &&
            !Gamepoint.Checked("loc01_zm03_add_anim_flowers_03"))
        {
            UIHintController.Instance.Hint("Click_add_flower_2");
        }
        else if (Gamepoint.Checked("loc01_zm03_used_item_flowers") &&
            !Gamepoint.Checked("loc01_zm03_add_anim_flowers_04"))
        {
            UIHintController.Instance.Hint("Click_add_flower_3");
        }
        else if (Gamepoint.Checked("loc01_zm03_used_item_flowers") &&
            !Gamepoint.Checked("loc01_zm03_add_anim_flowers_05"))
        {
            UIHintController.Instance.Hint("Click_add_flower_4");
        }

        else if (!Gamepoint.Checked("loc01_zm03_add_item_tiaraAnDveil") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_01") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_02") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_03") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_04") &&
            Gamepoint.Checked("loc01_zm03_add_anim_flowers_05"))
        {
            UIHintController.Instance.Hint("ITEM_ready_veil");
        }
        else
        {
            UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
        }
    }
}
