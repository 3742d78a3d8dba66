/*
 * Runs a scrapbook-style minigame of three pages with four drag-and-drop steps each, followed by a
 * last spread where a key and flowers are collected. Progress is held in Gamepoint flags: each
 * correct drop sets a step flag through CheckStep, and each page turn sets a page flag. Start
 * reads the same flags to rebuild the page, checkmarks, caption and narration after a reload.
 * Public handlers such as Mirror or Glass receive the dragged item; after a page's fourth step
 * ShowTurnPage arms the turn zone, and TurnPage advances _curPage. StorySkip forces every flag and
 * turns the remaining pages on timers, and Hint picks its target from the first unset flag in the
 * same order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class Loc_01_Minigame : MinigameBase 
{
	/// <summary>
	/// Page visuals, indexed from 0 while _curPage counts from 1, so page n is _pages[n - 1]; Start
	/// and StorySkip use index 3 for the last spread, so at least four entries are needed.
	/// </summary>
	public GameObject[] _pages;
	/// <summary>
	/// Interaction zones for each page, parallel to _pages; TurnPage enables _zonesPages[_curPage],
	/// which is the zone set of the page after the current one.
	/// </summary>
	public GameObject[] _zonesPages;
	/// <summary>
	/// Plays the legacy page-turn clips Loc_01_MG_page1 to Loc_01_MG_page4 from TurnPage.
	/// </summary>
	[SerializeField] private Animation _animPage;
	/// <summary>
	/// Current page, starting at 1; Start sets it from the flags and each TurnPage call adds one.
	/// </summary>
	private int _curPage = 1;
	/// <summary>
	/// Duration passed to most FadeIn and FadeOut calls in the step handlers.
	/// </summary>
	[SerializeField] private float _fadeTime = 1f;
	/// <summary>
	/// Delay before a step handler fades out the old art after fading in the new, so both overlap
	/// briefly.
	/// </summary>
	[SerializeField] private float _waitBeforeFade = 1.5f;
	[SerializeField] private List<string> _texts;
	/// <summary>
	/// Clickable zone for turning the page; it is active only between ShowTurnPage and
	/// HideTurnPage.
	/// </summary>
	[SerializeField] private ActionZoneBase _turnPageZone;
	[SerializeField] private SpriteRenderer _turnPageArrow;
	/// <summary>
	/// Looping arrow nudge, started when the arrow's fade-in completes and killed by HideTurnPage.
	/// </summary>
	private Tween _arrowTween;
	/// <summary>
	/// Animator for the page 2 clips played by Pencil, Words, Model and Coin.
	/// </summary>
	[SerializeField] private Animator _animatorPage2;
	/// <summary>
	/// Sorting order written to the objSpr renderers so they draw in front once their animation has
	/// started.
	/// </summary>
	private int _sortingOrder = 1000;
	/// <summary>
	/// Two objects whose SpriteRenderer is raised to _sortingOrder: Model uses index 0 and Words
	/// uses index 1.
	/// </summary>
	[SerializeField] private GameObject[] objSpr = new GameObject[2];
	/// <summary>
	/// Narration clips whose names, prefixed with "audio/", StorySkip stops; the three page-end
	/// clips are stopped there separately by name.
	/// </summary>
	[SerializeField]
	private List<AudioClip> _audioTextMg;
	
	/// <summary>
	/// Restores the album from the Gamepoint flags on scene load, and starts the pending tutorial
	/// step and the background audio.
	/// </summary>
	void Start() 
	{
		base.Start ();
		
		//TUTORIAL E - start
		if (GamepointManager.Instance.Checked("tutorial_step04") 
		    && !GamepointManager.Instance.Checked("tutorial_step05") 
		    && !GamepointManager.Instance.Checked("tutorial_step06"))
		{
			// The two tutorial branches exclude each other: the first needs tutorial_step05 unset
			// and the second needs it set. Each branch starts its step 0.1 s later.
			UIController.Instance.UITutorial.CurrentTutorialStep = 5;
			AddTimer(0.1f, () => UIController.Instance.UITutorial.StartTutorialStep(5));
		}
		
		if (GamepointManager.Instance.Checked("tutorial_step05") 
		    && !GamepointManager.Instance.Checked("tutorial_step06"))
		{
			UIController.Instance.UITutorial.CurrentTutorialStep = 6;
			AddTimer(0.1f, () => UIController.Instance.UITutorial.StartTutorialStep(6));
		}
		//TUTORIAL E - end
		
		AddTimer(0.05f, () => 
		         {
			// The background loop starts 0.05 s after Start.
			AudioManager.Instance.CreateRepeatableAudioSource("audio/Loc_06_back", 0, 0, 0, 1f);
		});
		
		// While the final page flag is unset, the album is still in progress, so the minigame UI
		// is entered and the skip control is enabled. Once the flag is set, the branch at the end
		// shows the last spread with the HUD instead.
		if (!Gamepoint.Checked("loc01_mg01_page03"))
		{
			UIController.Instance.UIMGController.IsStandartMG = false;
			UIController.Instance.UIMGController.MinigameEnter(_helpText, null, 4);
			
			UIHintController.Instance.SetSkip(true);
		}

		// Each branch below matches one stage: the last step flag that is set and the next one
		// that is not. It re-marks the checkmarks of steps already done on that page, shows that
		// page and its zones, and restores the caption and narration of the pending step. Example:
		// with 01 and 02 set and 03 unset, it sets marks 1 and 2, caption step03 and narration
		// text_3 on page 1.
		if (!Gamepoint.Checked("loc01_mg01_page03")) {
			// No step flags yet means a fresh start on page 1; only this branch delays its
			// narration, by 0.05 s.
			if (!Gamepoint.Checked ("loc01_mg01_page01_01")) {
				_pages [0].SetActive (true);
				_zonesPages [0].SetActive (true);
				SetText ("id_loc01_MG_step01");
				AddTimer (0.05f, () => AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_1", 1f, true));
				_curPage = 1;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_01") && !Gamepoint.Checked ("loc01_mg01_page01_02")) {
				UIController.Instance.UIMGController.CheckPage (1);
				_pages [0].SetActive (true);
				_zonesPages [0].SetActive (true);
				SetText ("id_loc01_MG_step02");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_2", 1f, true);
				_curPage = 1;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_02") && !Gamepoint.Checked ("loc01_mg01_page01_03")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				_pages [0].SetActive (true);
				_zonesPages [0].SetActive (true);
				SetText ("id_loc01_MG_step03");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_3", 1f, true);
				_curPage = 1;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_03") && !Gamepoint.Checked ("loc01_mg01_page01_04")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				UIController.Instance.UIMGController.CheckPage (3);
				_pages [0].SetActive (true);
				_zonesPages [0].SetActive (true);
				SetText ("id_loc01_MG_step04");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_4", 1f, true);
				_curPage = 1;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_04") && !Gamepoint.Checked ("loc01_mg01_page01")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				UIController.Instance.UIMGController.CheckPage (3);
				UIController.Instance.UIMGController.CheckPage (4);
				_pages [0].SetActive (true);
				_zonesPages [0].SetActive (false);
				_curPage = 1;
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_5", 1f, true);
				SetText ("id_loc01_MG_page01_end");
				FadeOut ("mother", _fadeTime);
				FadeOut ("fg_mother_laptop", _fadeTime);
				FadeIn ("alex_02", _fadeTime);
				FadeIn ("bg_fingers", _fadeTime);
				FadeIn ("blindfold_02", _fadeTime);
				ShowTurnPage ();
				
			} else if (Gamepoint.Checked ("loc01_mg01_page01") && !Gamepoint.Checked ("loc01_mg01_page01_05")) {

				// The page has been turned (page01 flag) but no page 2 step is done, so page 2
				// opens with no marks. Steps 05 to 08 keep the page01_ prefix even though they
				// belong to page 2.
				_pages [1].SetActive (true);
				_zonesPages [1].SetActive (true);
				SetText ("id_loc01_MG_step05");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_1", 1f, true);
				_curPage = 2;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_05") && !Gamepoint.Checked ("loc01_mg01_page01_06")) {
				UIController.Instance.UIMGController.CheckPage (1);
				_pages [1].SetActive (true);
				_zonesPages [1].SetActive (true);
				SetText ("id_loc01_MG_step06");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_2", 1f, true);
				_curPage = 2;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_06") && !Gamepoint.Checked ("loc01_mg01_page01_07")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				_pages [1].SetActive (true);
				_zonesPages [1].SetActive (true);
				SetText ("id_loc01_MG_step07");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_3", 1f, true);
				_curPage = 2;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_07") && !Gamepoint.Checked ("loc01_mg01_page01_08")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				UIController.Instance.UIMGController.CheckPage (3);
				_pages [1].SetActive (true);
				_zonesPages [1].SetActive (true);
				SetText ("id_loc01_MG_step08");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_4", 1f, true);
				_curPage = 2;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_08") && !Gamepoint.Checked ("loc01_mg01_page02")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				UIController.Instance.UIMGController.CheckPage (3);
				UIController.Instance.UIMGController.CheckPage (4);
				_pages [1].SetActive (true);
				_zonesPages [1].SetActive (true);
				SetText ("id_loc01_MG_page02_end");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_5", 1f, true);
				_curPage = 2;
				ShowTurnPage ();
			} else if (Gamepoint.Checked ("loc01_mg01_page02") && !Gamepoint.Checked ("loc01_mg01_page01_09")) {
				_pages [2].SetActive (true);
				_zonesPages [2].SetActive (true);
				SetText ("id_loc01_MG_step09");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_1", 1f, true);
				_curPage = 3;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_09") && !Gamepoint.Checked ("loc01_mg01_page01_10")) {
				UIController.Instance.UIMGController.CheckPage (1);
				_pages [2].SetActive (true);
				_zonesPages [2].SetActive (true);
				SetText ("id_loc01_MG_step10");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_2", 1f, true);
				_curPage = 3;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_10") && !Gamepoint.Checked ("loc01_mg01_page01_11")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				_pages [2].SetActive (true);
				_zonesPages [2].SetActive (true);
				SetText ("id_loc01_MG_step11");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_3", 1f, true);
				_curPage = 3;
			} else if (Gamepoint.Checked ("loc01_mg01_page01_11") && !Gamepoint.Checked ("loc01_mg01_page01_12")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				UIController.Instance.UIMGController.CheckPage (3);
				_pages [2].SetActive (true);
				_zonesPages [2].SetActive (true);
				_curPage = 3;
				SetText ("id_loc01_MG_step12");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_4", 1f, true);
			} else if (Gamepoint.Checked ("loc01_mg01_page01_12") && !Gamepoint.Checked ("loc01_mg01_page03")) {
				UIController.Instance.UIMGController.CheckPage (1);
				UIController.Instance.UIMGController.CheckPage (2);
				UIController.Instance.UIMGController.CheckPage (3);
				UIController.Instance.UIMGController.CheckPage (4);
				_pages [2].SetActive (true);
				_zonesPages [2].SetActive (true);
				_curPage = 3;
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_5", 1f, true);
				SetText ("id_loc01_MG_page03_end");
				ShowTurnPage ();
			}
		} else if (Gamepoint.Checked ("loc01_mg01_page03")) {
			// For a finished album, shows the last spread and its zones, turns the skip control
			// off and shows the HUD.
			UIController.Instance.UIMGController.CheckPage (1);
			UIController.Instance.UIMGController.CheckPage (2);
			UIController.Instance.UIMGController.CheckPage (3);
			_pages [3].SetActive (true);
			_zonesPages [3].SetActive (true);
			UIHintController.Instance.SetSkip(false);
			UIController.Instance.Hud.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Shows a localized caption by id in the minigame story text; an empty id clears the caption
	/// instead of looking it up.
	/// </summary>
	private void SetText(string id)
	{
		if (id != string.Empty)
		{
			UIController.Instance.UIMGController._storyText.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(id);
		}
		else
		{
			UIController.Instance.UIMGController._storyText.text = string.Empty;
		}
	}

	/// <summary>
	/// Arms the page turn. For profiles with a nonzero tutorial value it starts tutorial step 14
	/// until tutorial_step14 is set; it then enables the turn zone and fades in the arrow. Start
	/// calls it for a finished but unturned page, and Laptop, Coin and Glass call it after their
	/// delays.
	/// </summary>
	private void ShowTurnPage()
	{
		if(ProfileManager.Instance.CurrentProfile.tutorial != 0)
		{
			if(Gamepoint.Checked("tutorial_step14"))
			{}
			else //al pasar el minijuego "libro", debe salir el tutor 14 de pra dar vuelta el libro
			{
				UIController.Instance.UITutorial.StartTutorialStep(14);
			}
		}
		_turnPageZone.Active = true;
		// The arrow is reset to a fixed world position each time, so the yoyo always starts from
		// the same spot.
		_turnPageArrow.transform.position = new Vector3(5.86f, 0.45f, 0);
		_turnPageArrow.DOFade(1, 0.7f).OnComplete( () => 
		                                          {
			// Once the arrow is fully visible it moves to local X 6 over 0.5 s; -1 loops with Yoyo
			// make it swing back and forth until it is killed.
			_arrowTween = _turnPageArrow.transform.DOLocalMoveX(6, 0.5f);
			
			_arrowTween.SetLoops(-1, LoopType.Yoyo);
		});
	}
	/// <summary>
	/// Disarms the page turn: plays the turn sound, stops the arrow loop, fades the arrow out over
	/// 0.7 s and disables the turn zone. TurnPage calls it on every turn.
	/// </summary>
	private void HideTurnPage()
	{
		AudioManager.Instance.CreateSoundAudioSource("audio/mg_album_turn", 0.8f);
		// Kill(true) completes the tween before killing it.
		_arrowTween.Kill(true);
		_turnPageArrow.DOFade(0, 0.7f);
		_turnPageZone.Active = false;
	}
	/// <summary>
	/// Step 01 on page 1. Like every step handler, it acts only when CursorItem accepts the item.
	/// It then sets the step flag and drops the held item through CheckStep, marks the page's
	/// checkmark, swaps the art, and replaces the old narration with the next one. Any other item
	/// shows the step's BBT text instead.
	/// </summary>
	public void Mirror(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("01");
			UIController.Instance.UIMGController.CheckPage (1);
			FadeIn ("mirror_fragment_02", _fadeTime);
			// The broken mirror fades out only after _waitBeforeFade, so the new fragment appears
			// first.
			AddTimer(_waitBeforeFade, () => FadeOut ("mirror_broken", _fadeTime));
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			SetText ("id_loc01_MG_step02");
			// The previous narration is deleted before the next one is created, so only the
			// current step's line plays.
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_1_text_1");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_2", 1f, true);
		} 
		else 
		{
			ShowBBT("id_loc01_MG_mirror_bbt");
		}
	}
	
	/// <summary>
	/// Step 02 sets checkmark 2. The lily art fades in, and both lily sprites fade out after
	/// _waitBeforeFade.
	/// </summary>
	public void Lily(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("02");
			UIController.Instance.UIMGController.CheckPage (2);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("lily_01", _fadeTime);
			AddTimer(_waitBeforeFade, () =>
			{
				FadeOut ("lily_01", _fadeTime);
				FadeOut ("lily", _fadeTime);
			});
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_1_text_2");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_3", 1f, true);
			SetText ("id_loc01_MG_step03");
			
		} 
		else 
		{
			ShowBBT("id_loc01_MG_lily_bbt");
		}
	}
	
	/// <summary>
	/// Step 03 fades in the suitcase and hand art together, and all four sprites fade out after
	/// _waitBeforeFade.
	/// </summary>
	public void Dad(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("03");
			UIController.Instance.UIMGController.CheckPage (3);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("suitcase_handle", _fadeTime);
			FadeIn ("bg_hand_robert", _fadeTime);
			FadeIn ("suitcase_02", _fadeTime);
			AddTimer(_waitBeforeFade, () =>
			{
				FadeOut ("suitcase_handle", _fadeTime);
				FadeOut ("bg_hand_robert", _fadeTime);
				FadeOut ("suitcase_02", _fadeTime);
				FadeOut ("robert", _fadeTime);
			});
			SetText ("id_loc01_MG_step04");
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_1_text_3");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_4", 1f, true);
		} 
		else 
		{
			ShowBBT("id_loc01_MG_dad_bbt");
		}
	}
	
	/// <summary>
	/// Step 04, the last on page 1, runs in three timed phases. The mother and laptop art fades out
	/// at _waitBeforeFade (1.5 s by default), the new art fades in at 2 s, and the turn arrow
	/// appears at 3 s. The caption switches at once to the end-of-page text.
	/// </summary>
	public void Laptop(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("04");
			UIController.Instance.UIMGController.CheckPage (4);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("laptop_02", _fadeTime);
			AddTimer(_waitBeforeFade, () =>
			{
				FadeOut ("mother", _fadeTime);
				FadeOut ("laptop_02", _fadeTime);
				FadeOut ("fg_mother_laptop", _fadeTime);
			});
			AddTimer(2f, () =>{
				FadeIn ("alex_02", _fadeTime);
				FadeIn ("bg_fingers", _fadeTime);
				FadeIn ("blindfold_02", _fadeTime);
				FadeOut ("alex_01", _fadeTime);
			});
			AddTimer(3f, () => ShowTurnPage());
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_1_text_4");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_1_text_5", 1f, true);
			SetText ("id_loc01_MG_page01_end");
			
		} 
		else 
		{
			ShowBBT("id_loc01_MG_mom_bbt");
		}
	}
	
	/// <summary>
	/// Step 05, the first on page 2; page 2 steps lock input while their animator clip runs.
	/// </summary>
	public void Pencil(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("05");
			UIController.Instance.UIMGController.CheckPage (1);
			FadeIn ("pancil", 0.5f);
			FadeIn ("red_pencil_harlequin", _fadeTime);
			FadeIn ("blue_pencil_harlequin", _fadeTime);
			// Sets loc01_MG_Pencil if it is not already set; Words, Model and Coin set their own
			// flags the same way.
			if(!Gamepoint.Checked("loc01_MG_Pencil"))
			{
				Gamepoint.Check("loc01_MG_Pencil");
			}
			_animatorPage2.Play("Loc_01_MG_page2_pencil");
			AudioManager.Instance.CreateSoundAudioSource("audio/mg_album_pencil", 0.8f);
			
			//hack para terminar el skip MG
			UIController.Instance.controlEnabled = false;
			// After 4.2 s, input is unlocked and the next narration and caption start, unless
			// StorySkip has set loc01_mg01_pageSkip in the meantime. In that case this timer does
			// nothing, and TurnPage's own 1.5 s timer restores input.
			AddTimer(4.2f, () =>
			         {
				if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
				{
					UIController.Instance.controlEnabled = true;
				//aca va la logica del audio
					AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_2", 1f, true);
					SetText ("id_loc01_MG_step06");
				}
				
			});

			// Page 2 narration text_1 stops at once, while text_2 waits for the timer.
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_2_text_1");
		} 
		else 
		{
			ShowBBT("id_loc01_MG_pencil_bbt");
		}
	}
	
	/// <summary>
	/// Step 06 fades in the photo and letters and plays the photo clip; objSpr[1] is raised to
	/// _sortingOrder 0.5 s later.
	/// </summary>
	public void Words(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("06");
			UIController.Instance.UIMGController.CheckPage (2);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("alex_letters", _fadeTime);
			FadeIn ("xela_letters", _fadeTime);
			FadeIn ("photo_alex_01", _fadeTime);
			if(!Gamepoint.Checked("loc01_MG_Photo"))
			{
				Gamepoint.Check("loc01_MG_Photo");
			}
			_animatorPage2.Play("Loc_01_MG_page2_foto");
			AddTimer(0.5f,() => objSpr[1].GetComponent<SpriteRenderer>().sortingOrder = _sortingOrder); 
			SetText ("id_loc01_MG_step07");
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_2_text_2");
			
			//hack para terminar el skip MG
			UIController.Instance.controlEnabled = false;
			// Input is locked for 1.2 s, with the same skip rule as Pencil. Unlike Pencil, the
			// caption is set at once rather than in the timer.
			AddTimer(1.2f, () =>
			         {
				if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
				{
				UIController.Instance.controlEnabled = true;
				//aca va la logica del audio
					AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_3", 1f, true);
				}
			});

		} 
		else 
		{
			ShowBBT("id_loc01_MG_words_bbt");
		}
	}
	
	/// <summary>
	/// Step 07 plays the coin clip and raises objSpr[0] 0.2 s after it starts; input is locked for
	/// 1.2 s.
	/// </summary>
	public void Model(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("07");
			UIController.Instance.UIMGController.CheckPage (3);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("photo_alex_02", _fadeTime);
			FadeIn ("coin_01_1", _fadeTime);
			if(!Gamepoint.Checked("loc01_MG_Coins"))
			{
				Gamepoint.Check("loc01_MG_Coins");
			}
			_animatorPage2.Play("Loc_01_MG_page2_coin");
			AddTimer(0.2f,() => objSpr[0].GetComponent<SpriteRenderer>().sortingOrder = _sortingOrder);
			SetText ("id_loc01_MG_step08");
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_2_text_3");
			
			//hack para terminar el skip MG
			UIController.Instance.controlEnabled = false;
			AddTimer(1.2f, () =>
			         {
				if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
				{
				UIController.Instance.controlEnabled = true;
				//aca va la logica del audio
					AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_4", 1f, true);
				}
				
			});


		} 
		else 
		{
			ShowBBT("id_loc01_MG_model_bbt");
		}
	}
	
	/// <summary>
	/// Step 08, the last on page 2. The turn arrow and the end-of-page narration wait 2 s; the
	/// narration is left out under loc01_mg01_pageSkip, but the arrow is shown either way.
	/// </summary>
	public void Coin(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("08");
			UIController.Instance.UIMGController.CheckPage (4);
			FadeOut ("correcto", _fadeTime);

			AddTimer(2f, () => {
				ShowTurnPage (); 
				if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
				{
					AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_5", 0.8f, true);
				}
			});
			SetText ("id_loc01_MG_page02_end");
			AudioManager.Instance.CreateSoundAudioSource("audio/mg_album_coin", 0.8f);
			if(!Gamepoint.Checked("loc01_MG_CoinDrag"))
			{
				Gamepoint.Check("loc01_MG_CoinDrag");
			}
			_animatorPage2.Play("Loc_01_MG_page2_foto_drag");
			
			//hack para terminar el skip MG
			UIController.Instance.controlEnabled = false;
			// Here input returns after 2 s even while skipping.
			AddTimer(2f, () =>
			         {
				UIController.Instance.controlEnabled = true;
			});
			
		} 
		else 
		{
			ShowBBT("id_loc01_MG_coin_bbt");
		}
	}
	
	/// <summary>
	/// Step 09, the first on page 3; page 3 steps use no animator and lock no input.
	/// </summary>
	public void Flower(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("09");
			UIController.Instance.UIMGController.CheckPage (1);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn("bg_dress_all", _fadeTime);
			
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_3_text_1");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_2", 1f, true);
			SetText ("id_loc01_MG_step10");
		} 
		else 
		{
			ShowBBT("id_loc01_MG_dress_bbt");
		}
	}
	
	/// <summary>
	/// Step 10 fades in the ring art and moves the narration on to text_3.
	/// </summary>
	public void Ring(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("10");
			UIController.Instance.UIMGController.CheckPage (2);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("ring_02", _fadeTime);
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_3_text_2");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_3", 1f, true);
			SetText ("id_loc01_MG_step11");
		} 
		else 
		{
			ShowBBT("id_loc01_MG_ring_bbt");
		}
	}
	
	/// <summary>
	/// Step 11 fades in both masks and moves the narration on to text_4.
	/// </summary>
	public void Masks(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("11");
			UIController.Instance.UIMGController.CheckPage (3);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("mask_red", _fadeTime);
			FadeIn ("mask_blue", _fadeTime);
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_3_text_3");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_4", 1f, true);
			SetText ("id_loc01_MG_step12");
		} 
		else 
		{
			ShowBBT("id_loc01_MG_mask_bbt");
		}
	}
	
	/// <summary>
	/// Step 12, the last on page 3; the turn arrow appears 2 s later. Turning this page ends the
	/// interactive album in TurnPage.
	/// </summary>
	public void Glass(string item)
	{
		if(CursorItem(item))
		{
			CheckStep("12");
			UIController.Instance.UIMGController.CheckPage (4);
			AudioManager.Instance.CreateSoundAudioSource("audio/drop_item_general", 0.8f);
			FadeIn ("xela_reflection", _fadeTime);
			FadeIn ("glass_piece_01", _fadeTime);
			FadeOut ("glass_cracks", _fadeTime);
			SetText ("id_loc01_MG_step13");
			AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_3_text_4");
			AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_5", 1f, true);
			AddTimer(2f, () => {ShowTurnPage ();});
		} 
		else 
		{
			ShowBBT("id_loc01_MG_glass_bbt");
		}
	}
	
	/// <summary>
	/// Shows a message by localization id through the UI's BBT controller; each step handler calls
	/// it for a wrong item.
	/// </summary>
	public void ShowBBT(string text)
	{
		UIController.Instance.UIBBTController.ShowBBT(text);
	}
	
	/// <summary>
	/// Builds the step flag by appending the two-digit step to a fixed prefix, so "07" gives
	/// loc01_mg01_page01_07, the name that Start, Hint and StorySkip's loop read back. It then
	/// destroys the inventory item being held, which must not be null here.
	/// </summary>
	private void CheckStep(string step)
	{
		Gamepoint.Check("loc01_mg01_page01_" + step);
		UIController.Instance.UIInventoryController.CurrentPickedObject.DestroyItem();
	}

	/// <summary>
	/// Skip turns the remaining pages one at a time, 1.5 s apart to match TurnPage's input lock. It
	/// then forces all page and step flags and shows the final spread.
	/// </summary>
	public override void StorySkip()
	{
		base.StorySkip();

		// Stops every narration listed in _audioTextMg; the next lines stop the three page-end
		// clips by name.
		foreach(AudioClip a in _audioTextMg)
		{
			AudioManager.Instance.DeleteSoundAudioSource("audio/" + a.name);
		}

		AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_1_text_5");
		AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_2_text_5");
		AudioManager.Instance.DeleteSoundAudioSource("audio/story_telling_album_page_3_text_5");

		// Set before any TurnPage runs, so TurnPage and any pending handler timers leave out their
		// narration. Nothing in this class clears it.
		Gamepoint.Check("loc01_mg01_pageSkip");
		HideTurnPage();
		// The first turn happens at once. With four zone pages and a start on page 1, the turns at
		// 0, 1.5 and 3 s move _curPage to 2, 3 and 4.
		TurnPage();
		
		// Only the pages still left are turned: from page 2 or 3 fewer than three turns reach the
		// last spread.
		AddTimer(1.5f, () =>
			{
				// The guard keeps TurnPage from indexing _zonesPages[_curPage] past the end.
				// Starting from page 3, the first turn makes _curPage 4, so with four entries both
				// timed turns are left out.
				if (_curPage < _zonesPages.Length)
				{
					HideTurnPage();
					TurnPage();
				}
			}
		);
		
		AddTimer(3f, ()=>
				{
					if (_curPage < _zonesPages.Length)
					{
						HideTurnPage();
						TurnPage();
					}
	
					// Forces all four page flags, so a later Start takes the finished-album
					// branch.
					Gamepoint.Check("loc01_mg01_page01");
					Gamepoint.Check("loc01_mg01_page02");
					Gamepoint.Check("loc01_mg01_page03");
					Gamepoint.Check("loc01_mg01_page04");
					// The step flags too, so the hint goes on to the flowers and key of the last
					// spread instead of a step of a hidden page.
					for (int i = 1; i <= 12; i++)
						Gamepoint.Check("loc01_mg01_page01_" + i.ToString("00"));
	
					// Turns off everything the page turns left active, then shows only the last
					// spread.
					foreach(GameObject z in _zonesPages)
					{
						z.SetActive(false);
					}
					foreach(GameObject z in _pages)
					{
						z.SetActive(false);
					}
	
					_pages[3].SetActive(true);
					_zonesPages[3].SetActive(true);
	
					// The key and flowers fade in 0.1 s later, unless they are already collected.
					AddTimer(0.1f, () =>
					         {
						if (!Gamepoint.Checked("loc01_minigame_itm_key"))
						{
							FadeIn ("key", 0.4f);
						}
						if (!Gamepoint.Checked("loc01_minigame_itm_4_flowers"))
						{
							FadeIn ("flowers", 0.4f);
						}

					});
					// Matches Start's finished-album branch: skip control off, HUD on.
					UIHintController.Instance.SetSkip(false);
					UIController.Instance.Hud.gameObject.SetActive (true);
				}
			);
	}
	
	/// <summary>
	/// Advances one page. It locks input for 1.5 s, clears the four checkmarks, disarms the turn
	/// arrow and enables the next page's zones. It then runs the branch for the page being left:
	/// page flag, next caption, page clip, and narration unless loc01_mg01_pageSkip is set. Last,
	/// it hides the old page, increments _curPage and, for tutorial value 1, ends the current
	/// tutorial step.
	/// </summary>
	public void TurnPage()
	{
		UIController.Instance.controlEnabled = false;
		AddTimer(1.5f, () =>
		         {
			UIController.Instance.controlEnabled = true;
		});
		UIController.Instance.UIMGController.UncheckPage (1);
		UIController.Instance.UIMGController.UncheckPage (2);
		UIController.Instance.UIMGController.UncheckPage (3);
		UIController.Instance.UIMGController.UncheckPage (4);
		HideTurnPage ();
		// Because _curPage is 1-based, this index is the zone set of the next page; leaving page 1
		// enables _zonesPages[1].
		_zonesPages [_curPage].SetActive (true);
		if(_curPage == 1)
		{
			Gamepoint.Check ("loc01_mg01_page01");
			SetText ("id_loc01_MG_step05");
			if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
			{
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_2_text_1", 1f, true);
			}
			_animPage.Play ("Loc_01_MG_page1");
		}
		else if(_curPage == 2)
		{
			SetText ("id_loc01_MG_step09");
			Gamepoint.Check ("loc01_mg01_page02");
			_animPage.Play ("Loc_01_MG_page2");
			if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
			{
				AudioManager.Instance.DeleteSoundAudioSource ("audio/story_telling_album_page_2_text_5");
				AudioManager.Instance.CreateSoundAudioSource ("audio/story_telling_album_page_3_text_1", 1f, true);
			}
		}
		else if(_curPage == 3)
		{
			// Leaving page 3 sets the final page flag and exits the minigame UI, so the last
			// spread runs with the HUD shown and the skip control off, as Start does for a
			// finished album.
			Gamepoint.Check ("loc01_mg01_page03");
			SetText ("id_loc01_MG_step06");
			UIController.Instance.UIMGController.MinigameExit ();
			UIHintController.Instance.SetSkip(false);
			UIController.Instance.Hud.gameObject.SetActive (true);
			if (!Gamepoint.Checked("loc01_mg01_pageSkip"))
			{
				AudioManager.Instance.DeleteSoundAudioSource ("audio/story_telling_album_page_3_text_5");
			}
			_animPage.Play ("Loc_01_MG_page3");
		}
		else if(_curPage == 4)
		{
			Gamepoint.Check ("loc01_mg01_page04");
			_animPage.Play ("Loc_01_MG_page4");
		}
		// The old page's visuals are hidden after its clip has started; _curPage - 1 is its
		// 0-based index.
		_pages [_curPage - 1].SetActive (false);
		_curPage += 1;

		// Only profile value 1 ends the step here, while ShowTurnPage starts step 14 for any
		// nonzero value.
		if(ProfileManager.Instance.CurrentProfile.tutorial == 1)
		{
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
		}
	}
	
	/// <summary>
	/// Collects the key on the last spread and, if the flowers are already collected, leaves 1 s
	/// later. ITEM_flowers mirrors this, so whichever item is collected second triggers LeaveGame.
	/// </summary>
	public void ITEM_key()
	{
		FadeOut ("key", 0.5f);
		FadeOut ("key_shadow", 0.5f);
		Gamepoint.Check("loc01_minigame_itm_key");
		
		if(Gamepoint.Checked("loc01_minigame_itm_4_flowers"))
		{
			AddTimer(1f, () => LeaveGame());
		}
	}
	
	/// <summary>
	/// Collects the flowers and fades out their shadow art; the exit rule is the same as in
	/// ITEM_key.
	/// </summary>
	public void ITEM_flowers()
	{
		FadeOut ("flowers", 0.5f);
		FadeOut ("deshadow_corative_elements", 0.5f);
		FadeOut ("bg_shadow_decorative_elements", 0.5f);
		Gamepoint.Check("loc01_minigame_itm_4_flowers");
		
		if(Gamepoint.Checked("loc01_minigame_itm_key"))
		{
			AddTimer(1f, () => LeaveGame());
		}
	}

	/// <summary>
	/// Sets the win flag, loads Loc_01 and closes the minigame UI.
	/// </summary>
	private void LeaveGame()
	{
		Gamepoint.Check ("loc01_MG_01_Win");
		UIController.Instance.GoTo("Loc_01");
		UIController.Instance.UIMGController.MinigameExit();
	}
	
	/// <summary>
	/// Closes the minigame UI with all four checkmarks set, turns the skip control on and shows the
	/// HUD.
	/// </summary>
	private void Win()
	{
		UIController.Instance.UIMGController.MinigameExit();
		UIController.Instance.UIMGController.CheckPage (1);
		UIController.Instance.UIMGController.CheckPage (2);
		UIController.Instance.UIMGController.CheckPage (3);
		UIController.Instance.UIMGController.CheckPage (4);
		
		UIHintController.Instance.SetSkip(true);
		UIController.Instance.Hud.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Turns the skip control off and shows the HUD.
	/// </summary>
	public void EXIT_zone()
	{
		UIHintController.Instance.SetSkip(false);
		UIController.Instance.Hud.gameObject.SetActive (true);
	}

	/// <summary>
	/// Tutorial zone handler for profile value 1. It completes step 5 or step 6, whichever Start
	/// began, and sets that step's flag so a reload does not start it again.
	/// </summary>
	public void zone_tutorial()
	{
		if(ProfileManager.Instance.CurrentProfile.tutorial == 1 
		   && Gamepoint.Checked("tutorial_step04") 
		   && !GamepointManager.Instance.Checked("tutorial_step05"))
		{
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
			
			Gamepoint.Check("tutorial_step05");	
		}
		else if(ProfileManager.Instance.CurrentProfile.tutorial == 1 
		        && Gamepoint.Checked("tutorial_step05") 
		        && !GamepointManager.Instance.Checked("tutorial_step06"))
		{	
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
			
			Gamepoint.Check("tutorial_step06");	
		}
	}

	/// <summary>
	/// Ends tutorial step 14 only when it is the running step, so other steps are left alone.
	/// </summary>
	public void Tutor14Hide(){
		if(UIController.Instance.UITutorial.CurrentTutorialStep == 14){
			UIController.Instance.UITutorial.EndCurrentTutorialStep();
		}
	}

	/// <summary>
	/// Picks the hint target from the first unset step flag in step order, then the flowers, then
	/// the key on the last spread. It runs only in the Loc_01_Minigame scene and only while no zoom
	/// is open.
	/// </summary>
	protected override void Hint(object sender, EventArgs e)
	{
		if(Application.loadedLevelName == "Loc_01_Minigame"
		   && UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
		{
			if(!Gamepoint.Checked("loc01_mg01_page01_01"))
			{
				UIHintController.Instance.Hint("mirror_fragment_01", "mirror");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_01")
			        && !Gamepoint.Checked("loc01_mg01_page01_02"))
			{
				UIHintController.Instance.Hint("lily_02", "lily");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_02")
			        && !Gamepoint.Checked("loc01_mg01_page01_03"))
			{
				UIHintController.Instance.Hint("suitcase_01", "dad");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_03")
			        && !Gamepoint.Checked("loc01_mg01_page01_04"))
			{
				UIHintController.Instance.Hint("laptop_01", "laptop");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_04")
			        && !Gamepoint.Checked("loc01_mg01_page01_05"))
			{
				// The pencil hint for step 05 is offered as soon as step 04 is set, before the
				// page has been turned.
				UIHintController.Instance.Hint("pancil2", "pencils");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_05")
			        && !Gamepoint.Checked("loc01_mg01_page01_06"))
			{
				UIHintController.Instance.Hint("letters_01", "words");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_06")
			        && !Gamepoint.Checked("loc01_mg01_page01_07"))
			{
				UIHintController.Instance.Hint("photo_alex_01", "model");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_07")
			        && !Gamepoint.Checked("loc01_mg01_page01_08"))
			{
				UIHintController.Instance.Hint("coin_01_1", "coin");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_08")
			        && !Gamepoint.Checked("loc01_mg01_page01_09"))
			{
				UIHintController.Instance.Hint("rose_01", "flower");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_09")
			        && !Gamepoint.Checked("loc01_mg01_page01_10"))
			{
				UIHintController.Instance.Hint("ring_01", "ring");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_10")
			        && !Gamepoint.Checked("loc01_mg01_page01_11"))
			{
				UIHintController.Instance.Hint("masks_01", "masks");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_11")
			        && !Gamepoint.Checked("loc01_mg01_page01_12"))
			{
				UIHintController.Instance.Hint("glass_piece_02", "glass");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_12")
			        && !Gamepoint.Checked("loc01_minigame_itm_4_flowers"))
			{
				// After step 12 the flowers are hinted first and the key only once the flowers are
				// collected; when both are collected, no hint is given.
				UIHintController.Instance.Hint("ITEM_flowers");
			}
			else if(Gamepoint.Checked("loc01_mg01_page01_12")
			        && !Gamepoint.Checked("loc01_minigame_itm_key"))
			{
				UIHintController.Instance.Hint("ITEM_key");
			}
		}
	}
}
