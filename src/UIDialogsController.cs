/*
 * Drives the in-game modal dialogs: menu, options, difficulty, quit, map, teleport, item pick-up,
 * minigame help and the tutorial prompts. Nearly every button handler first checks tutorial and
 * cutscene state through the shared UIController and the current profile. It then hands a target
 * to SwitchDialog, which cross-fades CanvasGroups over 0.5 and records the result in
 * CurrentOpenedDialog. One dialog at most is tracked: the CurrentOpenedDialog setter switches
 * GameObjects on and off, while SwitchDialog handles alpha, input blocking and the global
 * controlEnabled flag. The item dialog's close and the end dialog run their own fades outside that
 * path.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts;


public class UIDialogsController : MonoBehaviourEx
{
    [SerializeField]
    private GameObject _menuDialog;
    [SerializeField]
    private Options _optionsDialog;
    [SerializeField]
    private GameObject _quitDialog;
    [SerializeField]
    private GameObject _difficultyDialog;
    [SerializeField]
    private GameObject _difficultyCustomDialog;
    [SerializeField]
    private GameObject _dialogItems;
    [SerializeField]
    private Image _itemImage;
    [SerializeField]
    private GameObject _itemImageObj;
    [SerializeField]
    private GameObject _itemClick;
    [SerializeField]
    private GameObject _click;
    [SerializeField]
    private CanvasGroup _endDialog;
    [SerializeField]
    private GameObject _mgHelp;
    [SerializeField]
    private GameObject _map;
    [SerializeField]
    private GameObject _teleport;
    [SerializeField]
    private GameObject _tutorialAsk;
    [SerializeField]
    private GameObject _tutorialAskConfim;
    /// <summary>
    /// The dialog whose GameObject is active; it is only assigned through the CurrentOpenedDialog
    /// setter.
    /// </summary>
    private GameObject _currentOpenedDialog;
    /// <summary>
    /// Callback given to ButtonOpenDialogItem and invoked when the item dialog closes; each open
    /// replaces it.
    /// </summary>
    private Action _endAction;
    /// <summary>
    /// Tutorial step saved by ButtonTutorialConfimShow so that ButtonTutorialAskConfimNo can
    /// restart it; null when no step was active.
    /// </summary>
    private int? step = null;

    public GameObject CurrentOpenedDialog
    {
        get { return _currentOpenedDialog; }
        // Deactivates the previous dialog before activating the new one, so assigning null just
        // hides the current one. Alpha and interactivity are not touched here; SwitchDialog sets
        // those.
        set
        {
            if (_currentOpenedDialog != null)
            {
                _currentOpenedDialog.SetActive(false);
            }

            if (value != null)
            {
                value.SetActive(true);
            }

            _currentOpenedDialog = value;
        }
    }

    public GameObject GetDifficultyDilaog()
    {
        return _difficultyDialog;
    }

    public void ButtonTutorialAskShow()
    {
        this.SwitchDialog(_tutorialAsk);
    }

    public void ButtonTutorialConfimShow()
    {
        // Saved so that ButtonTutorialAskConfimNo can restart this step after it is hidden on the
        // next line.
        step = UIController.Instance.UITutorial.CurrentTutorialStep;
        UIController.Instance.UITutorial.HideCurrentTutorialStep();
        this.SwitchDialog(_tutorialAskConfim);
    }

    public void ButtonTutorialAskYes()
    {
        UIController.Instance.UITutorial.EnableTutorial(false);
        GamepointManager.Instance.Check("tutorial_step0");
        // Closes the prompt, then staggers the follow-ups: tutorial step 1 after 0.5, the intro
        // BBT after 1 and the first task after 5.
        this.SwitchDialog();
        this.AddTimer(0.5f, delegate { UIController.Instance.UITutorial.StartTutorialStep(1); });
        this.AddTimer(5f, delegate { UIController.Instance.UITaskController.AddTask("id_Task_01"); });
        this.AddTimer(1f, delegate { UIController.Instance.UIBBTController.ShowBBT("id_intro_1_end"); });
    }

    public void ButtonTutorialAskNo()
    {
        UIController.Instance.UITutorial.DisableTutorial();
        GamepointManager.Instance.Check("tutorial_step0");
        // Same follow-ups as the Yes path, minus step 1. Clearing CurrentTutorialStep lets the
        // menu, map and help handlers pass their null-step checks.
        UIController.Instance.UITutorial.CurrentTutorialStep = null;
		this.SwitchDialog();
		
		this.AddTimer(5f, delegate { UIController.Instance.UITaskController.AddTask("id_Task_01"); });
		this.AddTimer(1f, delegate { UIController.Instance.UIBBTController.ShowBBT("id_intro_1_end"); });
	}

    /// <summary>
    /// Turns the tutorial off from mid-game with no follow-up timers, unlike ButtonTutorialAskNo.
    /// </summary>
    public void ButtonTutorialAskConfimYes()
    {
        UIController.Instance.UITutorial.DisableTutorial();
        GamepointManager.Instance.Check("tutorial_step0");
        UIController.Instance.UITutorial.CurrentTutorialStep = null;
        this.SwitchDialog();
    }

    public void ButtonTutorialAskConfimNo()
    {
        this.SwitchDialog();
        // Restarts the step saved when the confirmation opened; if none was active, nothing
        // resumes.
        if (step != null)
            UIController.Instance.UITutorial.StartTutorialStep((int)step);
    }

    public GameObject GetMenuDilaog()
    {
        return _menuDialog;
    }

    public void ButtonOpenMenuDialog()
    {
        // The menu opens when the tutorial is off or no step is showing, and only outside
        // cutscenes.
        if (UIController.Instance.UITutorial.CurrentTutorialStep == null || ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            if (UIController.Instance.UICutsceneController._currentCutscene == null)
            {
                this.SwitchDialog(_menuDialog);
            }
        }
    }

    public void ButtonCloseMenuDialog()
    {
        // Clears UIController's paused flag before closing.
        if (UIController.Instance.paused)
        {
            UIController.Instance.paused = false;
        }

        this.SwitchDialog();
    }

    public void ButtonOpenMapDialog()
    {
        // With the tutorial off, the map opens at any time and closes an open zoom first; no
        // cutscene check is made on this path.
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            if (UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
            {
                this.SwitchDialog(_map);
            }
            else
            {
                UIController.Instance.UiZoomController.ButtonCloseZoom();
                this.SwitchDialog(_map);
            }
        }
        else if (UIController.Instance.UITutorial.CurrentTutorialStep == 11 || UIController.Instance.UITutorial.CurrentTutorialStep == null)
        {
            // During the tutorial the map is allowed only at step 11 or with no active step. The
            // step is ended before the cutscene check, so it ends even when a cutscene then blocks
            // the map.
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
            if (UIController.Instance.UICutsceneController._currentCutscene == null)
            {
                if (UIController.Instance.UiZoomController.CurrentOpenedZoom == null)
                {
                    this.SwitchDialog(_map);
                }
                else
                {
                    UIController.Instance.UiZoomController.ButtonCloseZoom();
                    this.SwitchDialog(_map);
                }
            }
        }
    }

    public void ButtonCloseMapDialog()
    {
        // While the tutorial is on and a step is active, the map stays open.
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0 ||
            UIController.Instance.UITutorial.CurrentTutorialStep == null)
        {
            this.SwitchDialog();
        }
    }

    public void ButtonOpenTeleport(string name)
    {
        // The level is set before the switch, while the teleport dialog is still fading in.
        _teleport.GetComponent<UITeleport>().ShowLevel(name);
        this.SwitchDialog(_teleport);
    }

    public void ButtonCloseTeleport()
    {
        _teleport.GetComponent<UITeleport>().Close();
        this.SwitchDialog();
    }

    public void ButtonOpenDifficultyCustom()
    {
        this.SwitchDialog(_difficultyCustomDialog);
    }

    /// <summary>
    /// Both the custom difficulty and the difficulty dialogs return to options, and options OK and
    /// Cancel both return to the menu.
    /// </summary>
    public void ButtonCloseDifficultyCustom()
    {
        this.SwitchDialog(_optionsDialog.gameObject);
    }

    public void ButtonOpenOptionsDialog()
    {
        this.SwitchDialog(_optionsDialog.gameObject);
    }

    public void ButtonOkOptionsDialog()
    {
        this.SwitchDialog(_menuDialog);
    }

    public void ButtonOpenDifficultyDialog()
    {
        this.SwitchDialog(_difficultyDialog);
    }

    public void ButtonOkDifficultyDialog()
    {
        this.SwitchDialog(_optionsDialog.gameObject);
    }

    public void ButtonCancelOptionsDialog()
    {
        this.SwitchDialog(_menuDialog);
    }

    public void ToggleFullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

    public void ToggleCursor()
    {
	
    }

    public void ButtonOpenQuitDialog()
    {
        this.SwitchDialog(_quitDialog);
    }

    public void ButtonQuit()
    {
        UIController.Instance.ScreenFader.FadeIn(delegate { UIController.Instance.GoTo("Menu"); });
    }
	
	/// <summary>
	/// Reads a URL from the file at url and opens it with Application.OpenURL; the file's text is
	/// used as is.
	/// </summary>
	private IEnumerator LoadLink( string url ) {
		WWW data = new WWW( url );
		yield return data;
        string link = data.text;
        Application.OpenURL(link);
	}
				
    public void ButtonQuitAndDeleteProfile()
    {
		GamepointManager gidometrManager = GamepointManager.Instance;
		//Show giveAQuestion Screen
		if( gidometrManager.Checked( "loc00_DEMO_END" ) && !gidometrManager.Checked( "surveypage" ) ){
			// Marked before the load, so while this gamepoint stays checked a later quit does not
			// open the link again.
			gidometrManager.Check( "surveypage" );
			string url = Constants.GetStreamingAssetsPath() + "/" + "link.txt";
			StartCoroutine( LoadLink( url ) );
		}
		// The profile is deleted right away, while the link loads in a coroutine on this object
		// and the fade to the Menu scene runs.
		ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.CurrentProfile.name);
        UIController.Instance.ScreenFader.FadeIn(delegate { UIController.Instance.GoTo("Menu"); });
    }

    public void ButtonCloseQuitDialog()
    {
        this.SwitchDialog(_menuDialog);
    }

    public void ButtonOpenDialogItem(string name, Action callback = null)
    {
        _endAction = callback;
        this.SwitchDialog(_dialogItems);
        // Loads the item prefab by name from Resources and places it at the origin. The clone
        // supplies its _sprite250 and becomes the _item of both click targets.
        GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Items/" + name), new Vector3(0, 0, 0), Quaternion.identity);
        // The instance takes the given name with any "(Clone)" removed instead of Unity's default
        // clone name; ButtonCloseDialogItem builds its gamepoint key from this name.
        go.name = name.Replace("(Clone)", string.Empty);
        _itemImage.GetComponent<Image>().sprite = go.GetComponent<UIInventoryItem>()._sprite250;
        _itemClick.GetComponent<ItemBase>().Active = true;
        _itemClick.GetComponent<ItemBase>()._item = go.GetComponent<UIInventoryItem>();
        _click.GetComponent<ItemBase>().Active = true;
        _click.GetComponent<ItemBase>()._item = go.GetComponent<UIInventoryItem>();
    }

    /// <summary>
    /// With justClose true the dialog only closes. With false it also spawns a copy of the shown
    /// item and drops it through _itemClick, which needs the item set by ButtonOpenDialogItem.
    /// </summary>
    public void ButtonCloseDialogItem(bool justClose)
    {
        if (_itemClick != null && _itemClick.GetComponent<ItemBase>()._item != null)
        {
            // For an item named Key this records AddingItemAfterHoMg_Key.
            GamepointManager.Instance.Check("AddingItemAfterHoMg_" + _itemClick.GetComponent<ItemBase>()._item.name);
            print("AddingItemAfterHoMg_" + _itemClick.GetComponent<ItemBase>()._item.name);
        }

        // The callback runs before any spawn.
        if (_endAction != null) _endAction();

        if (!justClose)
        {
            var item = _itemClick.GetComponent<ItemBase>()._item.Spawn();
            item.name = _itemClick.GetComponent<ItemBase>()._item.name;
            item.Drop(_itemClick.GetComponent<ItemBase>());
        }

        // Control returns at once, not after the fade.
        UIController.Instance.controlEnabled = true;
        _itemClick.GetComponent<ItemBase>()._item = null;
        _click.GetComponent<ItemBase>()._item = null;

        _dialogItems.GetComponent<CanvasGroup>().interactable = false;
        _dialogItems.GetComponent<CanvasGroup>().blocksRaycasts = false;

        // Fades without SwitchDialog; CurrentOpenedDialog is cleared only when the fade ends.
        _dialogItems.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(() => { CurrentOpenedDialog = null; });
    }

    public void ButtonOpenMgHelp()
    {
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            this.SwitchDialog(_mgHelp);
            // The help text is the localized value of the minigame's HelpText key. With no
            // minigame instance or an empty key, the literal text is shown.
            if (MinigameBase.Instance && MinigameBase.Instance.HelpText != string.Empty)
            {
                _mgHelp.GetComponent<MinigameHelpDialog>().text.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(MinigameBase.Instance.HelpText);
            }
            else
            {
                _mgHelp.GetComponent<MinigameHelpDialog>().text.text = "ADD HELP TEXT";
            }
        }
        else
        {
            // With the tutorial on, help opens freely only when no step is active.
            if (UIController.Instance.UITutorial.CurrentTutorialStep == null)
            {
                this.SwitchDialog(_mgHelp);
                if (MinigameBase.Instance && MinigameBase.Instance.HelpText != string.Empty)
                {
                    _mgHelp.GetComponent<MinigameHelpDialog>().text.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(MinigameBase.Instance.HelpText);
                }
                else
                {
                    _mgHelp.GetComponent<MinigameHelpDialog>().text.text = "ADD HELP TEXT";
                }
            }
            else if (UIController.Instance.UITutorial.CurrentTutorialStep == 5 && ProfileManager.Instance.CurrentProfile.tutorial == 1 && GamepointManager.Instance.Checked("tutorial_step04") && !GamepointManager.Instance.Checked("tutorial_step05"))
            {
                // At tutorial step 5, after gamepoint tutorial_step04 and before tutorial_step05,
                // help opens with the step hidden.
                UIController.Instance.UITutorial.HideCurrentTutorialStep();
                this.SwitchDialog(_mgHelp);
                if (MinigameBase.Instance && MinigameBase.Instance.HelpText != string.Empty)
                {
                    _mgHelp.GetComponent<MinigameHelpDialog>().text.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(MinigameBase.Instance.HelpText);
                }
                else
                {
                    _mgHelp.GetComponent<MinigameHelpDialog>().text.text = "ADD HELP TEXT";
                }
            }
        }
    }

    public void ButtonCloseMgHelp()
    {
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            this.SwitchDialog();
        }
        else
        {
            // With the tutorial on, closing ends the current step and, unless tutorial_step06 is
            // recorded, queues step 6 after 0.5.
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
            if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && !GamepointManager.Instance.Checked("tutorial_step06"))
            {
                this.AddTimer(0.5f, delegate { UIController.Instance.UITutorial.StartTutorialStep(6); });
            }
            this.SwitchDialog();
        }
    }

    /// <summary>
    /// Cross-fades to dialog, or fades out the current one when dialog is null. Control is disabled
    /// while a dialog is open. With nothing open and null passed, it only re-enables control.
    /// Passing the dialog that is already open fades it out and back in.
    /// </summary>
    public void SwitchDialog(GameObject dialog = null)
    {
        UIController.Instance.controlEnabled = true;
        if (CurrentOpenedDialog != null)
        {
            if (dialog != null)
            {
                if (dialog == _map)
                {
                    // UIMap.Start is called by hand each time the map opens, not only by Unity on
                    // the first frame.
                    _map.GetComponent<UIMap>().Start();
                }

                UIController.Instance.controlEnabled = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().interactable = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().blocksRaycasts = false;

                // The new dialog only fades in after the old one reaches 0 alpha, so a switch
                // takes 0.5 + 0.5. CurrentOpenedDialog keeps the old dialog until then.
                CurrentOpenedDialog.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(() =>
                {
                    dialog.GetComponent<CanvasGroup>().DOFade(1f, 0.5f);
                    dialog.GetComponent<CanvasGroup>().interactable = true;
                    dialog.GetComponent<CanvasGroup>().blocksRaycasts = true;

                    CurrentOpenedDialog = dialog;
                });
            }
            else
            {
                // Closing: input to the old dialog is blocked at once, and the setter deactivates
                // it once the fade ends.
                CurrentOpenedDialog.GetComponent<CanvasGroup>().interactable = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().blocksRaycasts = false;

                CurrentOpenedDialog.GetComponent<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(() =>
                {
                    CurrentOpenedDialog = null;
                    UIController.Instance.controlEnabled = true;
                });
            }
        }
        else
        {
            if (dialog != null)
            {
                if (dialog == _map)
                {
                    _map.GetComponent<UIMap>().Start();
                }

                UIController.Instance.controlEnabled = false;
                // Nothing has to fade out, so the dialog fades in and becomes current immediately.
                dialog.GetComponent<CanvasGroup>().DOFade(1f, 0.5f);
                dialog.GetComponent<CanvasGroup>().interactable = true;
                dialog.GetComponent<CanvasGroup>().blocksRaycasts = true;

                CurrentOpenedDialog = dialog;
            }
        }
    }

    public void ButtonOpenEndDialog()
    {
        // The end dialog is shown outside SwitchDialog, so CurrentOpenedDialog and controlEnabled
        // are unchanged.
        _endDialog.gameObject.SetActive(true);
        _endDialog.DOFade(1f, 0.5f);
    }
}
