/*
 * Runs the mirror zoom of the second location. On the first visit, Start calls ClickWowMirror
 * after 0.1 s: the mirror cracks, the click flag is set, and 0.5 s later input is locked and the
 * video object is shown. OnVideoEnd destroys the video canvas, restores input, shows a BBT and
 * closes the zoom. Later visits hide the video and the last sprite. Using the opened puff box
 * plays the powder animation and reveals the symbols, with input locked until EndAnim runs.
 */
using UnityEngine;

public class Loc_02_z2_Mirror : ZoomBase
{
	[SerializeField]
	private Animator	_animatorMirror;
	
	[SerializeField]
	private Animator	_animatorXela;
	
	[SerializeField]
	private GameObject	_video;
	
	[SerializeField]
	private SpriteRenderer	_first;
	
	[SerializeField]
	private SpriteRenderer	_last;
	
	[SerializeField]
	private GameObject	_canvasVideo;
	
	private void Start()
	{
		base.Start();

		if (!Gamepoint.Checked("loc02_zm02_Click_WowMirror"))
		{
			_first.gameObject.SetActive(true);
			
			// The mirror reaction starts on its own on the first visit, without a tap.
			AddTimer(0.1f, () => ClickWowMirror());
		}else
		{
			_video.SetActive(false);
			_last.gameObject.SetActive(false);
		}
	}
	
	public void OnVideoEnd()
	{
		Destroy(_canvasVideo);
		UIController.Instance.controlEnabled = true;
		Gamepoint.Check("loc02_zm02_Click_WowMirror");
		FadeIn("z2_mirror_broken_harlequins01", 0.5f);
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm02_Click_WowMirror");
		UIController.Instance.UiZoomController.ButtonCloseZoom();
	}

	public void ClickWowMirror()
	{
		// The flag guard makes repeat calls do nothing once the mirror has been clicked.
		if (!Gamepoint.Checked("loc02_zm02_Click_WowMirror"))
		{
			_animatorXela.enabled = false;
			FadeOut("Xela", 0.5f);
			Gamepoint.Check("loc02_zm02_Click_WowMirror");
			FadeIn("mirror_craks", 0.5f);
			FadeIn("mirror_broken_harlequin", 0.5f);
			FadeOut("mirror_harlequin", 0.5f);
			
			AddTimer(0.5f, () =>
			{
				// Within this class, only OnVideoEnd re-enables input after this point.
				UIController.Instance.controlEnabled = false;
				_video.SetActive(true);
				_first.gameObject.SetActive(false);
			});
			
		}
	}
	
	public void UsedPowderBox()
	{
		
		// The effects replay on each use of the puff box, while the item is consumed and its flag
		// set only the first time.
		if (CursorItem("Item_puffbox_opened"))
		{
			_animatorMirror.enabled = true;
			_animatorMirror.Play("Loc_02_z2_Mirror_Powder");
			FadeIn("mirror_broken_symbols", 0.5f);
			FadeOut("mirror_harlequin", 0.5f);
			FadeIn("powder_symbols02", 0.5f);
			FadeIn("z2_mirror_broken_symbols01", 0.5f);
			UIController.Instance.controlEnabled = false;
			AudioManager.Instance.CreateSoundAudioSource("audio/use_powder_box", 0.8f, false);
			
			
			if (!Gamepoint.Checked("loc02_zm01_used_Item_PowderBox"))
			{
				UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
				Gamepoint.Check("loc02_zm01_used_Item_PowderBox");
			}
			
		}else if (!Gamepoint.Checked("loc02_zm01_used_Item_PowderBox"))
		{
			UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm02_use_Item_PowderBox");
		}
	}

	public void ClickCode()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm02_Click_Code");
	}

	public void ClickBBT_P()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm02_Click_dress");
	}

	public void ClickBBT_GB()
	{
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm02_Click_GoodBye");
	}
	
	public void EndAnim()
	{
		UIController.Instance.controlEnabled = true;
		UIController.Instance.UIBBTController.ShowBBT("id_loc02_zm02_used_Item_PowderBox_Click");
	}
	
	/// <summary>
	/// Points at the mirror first, then at the puff box; otherwise suggests closing the zoom.
	/// </summary>
	protected override void Hint(object sender, System.EventArgs e)
	{
		if (!Gamepoint.Checked("loc02_zm02_Click_WowMirror"))
		{
			UIHintController.Instance.Hint("Click_wow_mirror");
		}else if (Gamepoint.Checked("loc02_zm02_Click_WowMirror") &&
			!Gamepoint.Checked("loc02_zm01_used_Item_PowderBox"))
		{
			UIHintController.Instance.HintInventory("Item_puffbox_opened", "USE_powder_box");
		}else
		{
			UIController.Instance.UIBBTController.ShowBBT("id_close_zoom");
		}
	}
}
