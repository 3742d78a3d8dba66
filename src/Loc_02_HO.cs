/*
 * Runs the hidden-object scene of the second location, which has three item uses: button on the
 * doll, pliers on the nails, handle on the casket. Each use succeeds once, guarded by its own
 * flag, and consumes the picked item. An empty hand shows the object's description BBT, and a
 * wrong item shows one of two random BBTs. Tutorial steps 8 and 9 are started on entry according
 * to their flags, ended through Tutorial08 and Tutorial09, and closed on Exit. Hint highlights the
 * zones of the first unfinished use in doll, nails, casket order.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Loc_02_HO : HODefault
{
	/// <summary>
	/// Highlight targets passed to HintHO while the doll step is pending; the nail and casket lists
	/// serve the next two steps.
	/// </summary>
	[SerializeField]
	private List<Transform>	_dollZones;
	
	[SerializeField]
	private List<Transform>	_nailZones;
	
	[SerializeField]
	private List<Transform>	_casketZones;
	
	[SerializeField]
	private Animator		_animatorHo;
	
	public override void Start ()
	{
		base.Start ();
		
		AddTimer(0.05f, () =>
		{
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_02_back", 0f, 0f, 0f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_squeak", 20f, 30f, 0f, 10f, 1f);
			AudioManager.Instance.CreateRepeatableAudioSource("audio/ambience_add_tension_1", 20f, 30f, 0f, 10f, 1f);
		});
		
		// Only one of these can queue, because step 9 needs the step 8 flag that the first branch
		// requires to be unset.
		if (!Gamepoint.Checked("tutorial_step08"))
		{
			AddTimer(0.1f, () => UIController.Instance.UITutorial.StartTutorialStep(8));
		}
		
		if (Gamepoint.Checked("tutorial_step08") && !Gamepoint.Checked("tutorial_step09"))
		{
			AddTimer(0.1f, () => UIController.Instance.UITutorial.StartTutorialStep(9));
		}
	}
    
	/// <summary>
	/// Ends whatever tutorial step is running when the scene is left, after the base exit.
	/// </summary>
	public override void Exit ()
	{
		base.Exit();
		UIController.Instance.UITutorial.EndCurrentTutorialStep();
	}
	
	public void Tutorial08()
	{
		if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && !GamepointManager.Instance.Checked("tutorial_step08"))
		{
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
			
			// Step 9 is queued through a zero-delay timer instead of being started inside this
			// call.
			AddTimer(0f, () => UIController.Instance.UITutorial.StartTutorialStep(9));
		}
	}

	public void Tutorial09()
	{
		if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && !GamepointManager.Instance.Checked("tutorial_step09"))
		{
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
		}
	}
	
	private void ShowWrongBBT()
	{
		// Unity's integer Random.Range excludes the upper bound, so this yields 0 or 1, and the
		// two lines are equally likely.
		int bbt = Random.Range(0, 2);

		switch (bbt)
		{
			case 0:
				UIController.Instance.UIBBTController.ShowBBT("id_loc02_HO_ShowWrongBBT_1");
				break;

			case 1:
				UIController.Instance.UIBBTController.ShowBBT("id_loc02_HO_ShowWrongBBT_2");
				break;
		}
	}
	public void Interactive_doll()
	{
		// With nothing picked, the tap only shows the doll's description BBT.
		if (UIController.Instance.UIInventoryController.CurrentPickedObject == null)
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc02_HO_Interactive_doll");
			return;
		}
		if (CursorItem("ITEM_button"))
		{
			// Once the doll flag is set, tapping again with the button does nothing; the item is
			// consumed only on the first success.
			if (!Gamepoint.Checked("loc02_ho01_dolleye"))
			{
				AudioManager.Instance.CreateSoundAudioSource("audio/ho_use_button", 0.8f, false);
				Debug.Log("loc02_ho01_dolleye");
				Gamepoint.Check("loc02_ho01_dolleye");
				FadeOut("ZONE_doll_unused", 0.5f);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			}
		}else
		{
			ShowWrongBBT();
		}
	}
	
	public void Interactive_nails()
	{
		if (UIController.Instance.UIInventoryController.CurrentPickedObject == null)
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc02_HO_Interactive_nails");
			return;
		}
		if (CursorItem("ITEM_pliers"))
		{
			if (!Gamepoint.Checked("loc02_ho01_nails"))
			{
				AudioManager.Instance.CreateSoundAudioSource("audio/ho_use_clippers", 0.8f, false);
				Debug.Log("loc02_ho01_nails");
				_animatorHo.enabled = true;
				_animatorHo.Play("Loc_02_HO_pliers");
				Gamepoint.Check("loc02_ho01_nails");
				// Input is locked while the pliers animation runs and is restored by a 3.6 s
				// timer. The casket below uses 2 s.
				UIController.Instance.controlEnabled = false;
				AddTimer(3.6f, () => UIController.Instance.controlEnabled = true);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			}
		}else
		{
			ShowWrongBBT();
		}
	}
	
	public void Interactive_casket()
	{
		if (UIController.Instance.UIInventoryController.CurrentPickedObject == null)
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc02_HO_Interactive_casket");
			return;
		}
		if (CursorItem("ITEM_handle"))
		{
			if (!Gamepoint.Checked("loc02_ho01_casket"))
			{
				AudioManager.Instance.CreateSoundAudioSource("audio/ho_use_key", 0.8f, false);
				Debug.Log("loc02_ho01_casket");
				Gamepoint.Check("loc02_ho01_casket");
				_animatorHo.enabled = true;
				_animatorHo.Play("Loc_02_HO_casket");
				UIController.Instance.controlEnabled = false;
				AddTimer(2f, () => UIController.Instance.controlEnabled = true);
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
			}

		}else
		{
			ShowWrongBBT();
		}
	}
	
	/// <summary>
	/// Highlights the first unfinished use, then always runs the base hint. Once all three flags
	/// are set, only the base hint runs.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (!Gamepoint.Checked("loc02_ho01_dolleye"))
		{
			UIHintController.Instance.HintHO(_dollZones);
		}else if (!Gamepoint.Checked("loc02_ho01_nails"))
		{
			UIHintController.Instance.HintHO(_nailZones);
		}else if (!Gamepoint.Checked("loc02_ho01_casket"))
		{
			UIHintController.Instance.HintHO(_casketZones);
		}
		
		base.Hint(sender, e);
	}
}
