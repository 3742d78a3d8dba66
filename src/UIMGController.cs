/*
 * Drives the mini-game HUD, switching between a standard layout (reset and help buttons) and a
 * story layout (skip button, slider and up to four page-check toggles). MinigameEnter stores the
 * win callback, hides the map button and inventory, fades the screen and activates one layout.
 * MinigameExit reverses this, and shows the map button again only once a certain gamepoint is
 * checked. Skip and StorySkip depend on UIHintController's skip readiness and, during the
 * tutorial, on UITutorial's current step. Subclasses override the virtual enter, exit, reset, help
 * and story skip hooks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMGController : MonoBehaviour
{
    /// <summary>
    /// Set on each entry: a call to MinigameEnter with no WinEvent clears the previous callback, so
    /// Skip never invokes another mini-game's action.
    /// </summary>
    protected Action _winEvent;

    [SerializeField]
    private GameObject _standartGameobject;

    public Button _standartResetBtn;
    public Button _standartHelpBtn;

    [SerializeField]
    private GameObject _storyGameobject;

    public Text _storyText;
    public Button _storySkipBtn;
    public Slider _storySkipBtnSlider;
    public Button _storyHelpBtn;
    public Toggle _storyPagecheck1;
    public Toggle _storyPagecheck2;
    public Toggle _storyPagecheck3;
    public Toggle _storyPagecheck4;

    [SerializeField]
    private GameObject[] _pageCheckGameobject;
    private bool _isStandartMG = true;

    /// <summary>
    /// Setting the property switches layouts at once; in story mode it also hides the main UI
    /// buttons.
    /// </summary>
    public bool IsStandartMG
    {
        get { return _isStandartMG; }
        set
        {
            _isStandartMG = value;

            if (_isStandartMG)
            {
                _standartGameobject.SetActive(true);
                _storyGameobject.SetActive(false);
            }
            else
            {
                UIController.Instance.UiButtons.HideButtons();
                _storyGameobject.SetActive(true);
                _standartGameobject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns on the toggle for page 1 to 4; any other number does nothing.
    /// </summary>
    public void CheckPage(int num)
    {
        switch (num)
        {
            case 1:
                _storyPagecheck1.isOn = true;
                break;
            case 2:
                _storyPagecheck2.isOn = true;
                break;
            case 3:
                _storyPagecheck3.isOn = true;
                break;
            case 4:
                _storyPagecheck4.isOn = true;
                break;
        }
    }

    /// <summary>
    /// Uses the same mapping as CheckPage but clears the toggle; numbers outside 1 to 4 are
    /// ignored.
    /// </summary>
    public void UncheckPage(int num)
    {
        switch (num)
        {
            case 1:
                _storyPagecheck1.isOn = false;
                break;
            case 2:
                _storyPagecheck2.isOn = false;
                break;
            case 3:
                _storyPagecheck3.isOn = false;
                break;
            case 4:
                _storyPagecheck4.isOn = false;
                break;
        }
    }

    /// <summary>
    /// text becomes the mini-game help text; _countCheck limits how many page-check objects show in
    /// story mode and has no effect in the standard layout.
    /// </summary>
    public virtual void MinigameEnter(string text = "", Action WinEvent = null, int _countCheck = 4)
    {
        _winEvent = WinEvent;

        UIController.Instance.UiButtons.ButtonShowMap(false);

        MinigameBase.Instance.HelpText = text;

        UIController.Instance.ScreenFader.FadeOut();

        UIHintController.Instance.SetSkip(true);

        UIController.Instance.UIInventoryController.gameObject.SetActive(false);
        UIController.Instance.UIMGController.gameObject.SetActive(true);

        if (_isStandartMG)
        {
            _standartGameobject.SetActive(true);
            _storyGameobject.SetActive(false);
        }
        else
        {
            UIController.Instance.UiButtons.HideButtons();
            _storyGameobject.SetActive(true);
            _standartGameobject.SetActive(false);
            
            // Indices past _countCheck are deactivated and the others activated again, so a later
            // entry with a higher count shows its full set.
            for (int i = 0; i < _pageCheckGameobject.Length; i++)
            {
                // Example: _countCheck 2 keeps indices 0 and 1 active and hides index 2 and above;
                // a count of 0 hides them all.
                if (i > _countCheck-1)
                {
                    _pageCheckGameobject[i].SetActive(false);
                }
                else
                {
                    _pageCheckGameobject[i].SetActive(true);
                }
            }
        }
    }

    public virtual void ResetButton()
    {

    }

    /// <summary>
    /// If tutorial is 0 and the hint skip is ready, the story is skipped at once. Otherwise nothing
    /// happens unless no tutorial step is active or step 6 is. In that case, in mode 1 before
    /// tutorial_step06 is checked, the press ends the tutorial step instead; otherwise it skips
    /// only when the hint skip is ready.
    /// </summary>
    public virtual void StorySkip()
    {
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0 && UIHintController.Instance._skipReady)
        {
            MinigameBase.Instance.StorySkip();
        }
        else
        {
            if (UIController.Instance.UITutorial.CurrentTutorialStep == null ||
            UIController.Instance.UITutorial.CurrentTutorialStep == 6)
            {
                if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && !GamepointManager.Instance.Checked("tutorial_step06"))
                {
                    UIController.Instance.UITutorial.EndCurrentTutorialStep();
                }
                else if (UIHintController.Instance._skipReady)
                {
                    MinigameBase.Instance.StorySkip();
                }
            }
        }        
    }

    /// <summary>
    /// Both conditions are evaluated on every call. The hint skip is consumed before the win
    /// callback runs.
    /// </summary>
    public void Skip()
    {
        if (_winEvent != null & UIHintController.Instance.skipIsReady())
        {
            UIHintController.Instance.Skip();
            _winEvent();
        }
    }

    public virtual void HelpBtn()
    {

    }

    /// <summary>
    /// Both layouts are hidden, so the next MinigameEnter starts with neither one active.
    /// </summary>
    public virtual void MinigameExit()
    {
        if (GamepointManager.Instance.Checked("loc02_Dialog_Add_Item_map"))
        {
            UIController.Instance.UiButtons.ButtonShowMap(true);
        }
        gameObject.SetActive(false);
        UIController.Instance.UIInventoryController.gameObject.SetActive(true);

        UIHintController.Instance.SetSkip(false);

        UIController.Instance.UIMGController.gameObject.SetActive(false);
        _standartGameobject.SetActive(false);
        _storyGameobject.SetActive(false);
        UIController.Instance.UiButtons.ShowButtons();
    }    
}
