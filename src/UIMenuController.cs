/*
 * Runs the main menu: one dialog at a time, player profiles, and starting the game. Start prepares
 * the save folder, destroys any leftover UIController object, sets the default cursor, fades the
 * screen and fills the profile toggles. It then loads a survey link from streaming assets, which
 * OnApplicationQuit opens. Every dialog change goes through SwitchDialog, which fades CanvasGroups
 * and updates CurrentOpenedDialog only when the outgoing fade ends. The _openDiffFromPlay flag
 * decides whether confirming the difficulty dialog continues into play or returns to options.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts;

public class UIMenuController : MonoBehaviourEx {
    /// <summary>
    /// Assigned in Start, not Awake; ButtonProfileOk checks it before falling back to
    /// UIController's presets.
    /// </summary>
    public static UIMenuController Instance { get; private set; }
    /// <summary>
    /// ButtonProfileOk uses _cursorsPreset unless the profile sets use_default_cursor, in which
    /// case it uses _cursorsHardwarePreset.
    /// </summary>
    public CursorsPreset _cursorsPreset;
    public CursorsPreset _cursorsHardwarePreset;

    [SerializeField] private ScreenFader _screenFader;
    [SerializeField] private GameObject _profileDialog;
    [SerializeField] private GameObject _profilesListDialog;
    [SerializeField] private Options _optionsDialog;
    [SerializeField] private GameObject _difficultyDialog;
    [SerializeField] private GameObject _difficultyCustomDialog;
    [SerializeField] private GameObject _quitDialog;
    [SerializeField] private GameObject _deleteDialog;
    [SerializeField] private GameObject _badProfileDialog;
    [SerializeField] private GameObject _profilesMaxDialog;
    [SerializeField] private Text _currentPlayerNameText;

    [SerializeField] private EventSystem _currentEventSystem;

    [SerializeField] private Button _buttonNewProfileCancel;
    [SerializeField] private InputField _inputFieldNewProfile;
    [SerializeField] private List<Toggle> _toggleProfiles;
    /// <summary>
    /// True: difficulty OK closes the dialog and calls ButtonPlay. False: it returns to the options
    /// dialog.
    /// </summary>
    private bool _openDiffFromPlay = true;

    /// <summary>
    /// The setter only toggles active state, deactivating the old dialog and activating the new
    /// one; fading is left to SwitchDialog.
    /// </summary>
    public GameObject CurrentOpenedDialog
    {
        get { return _currentOpenedDialog; }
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

    private GameObject _currentOpenedDialog;
    private string _selectedProfile;
    /// <summary>
    /// Text read from link.txt; it stays null when that text is empty.
    /// </summary>
    private string _survey;

    public SmartLocalization.LocalizationManager LocalizationManager;

    /// <summary>
    /// Opens the survey link on exit; nothing is opened when link.txt was missing or empty.
    /// </summary>
    void OnApplicationQuit()
    {
        if (!string.IsNullOrEmpty(_survey))
        {
            Application.OpenURL(_survey);
        }
    }

    void Awake()
    {
        EventSystem.current = null;
        // Menu input goes through this scene's own event system.
        EventSystem.current = _currentEventSystem;
    }

    void Start()
    {
        Instance = this;
        _currentPlayerNameText.text = string.Empty;
        if (!Directory.Exists(Constants.SavePath))
        {
            Directory.CreateDirectory(Constants.SavePath);
        }

        // Any UIController object still alive when the menu starts is destroyed.
        if (UIController.Instance)
        {
            Destroy(UIController.Instance.gameObject);
        }

        // The menu always starts with _cursorsPreset's default cursor, whatever the profile's
        // cursor setting.
        _cursorsPreset.CurrentCursorType = CursorType.Default;
        // The fader is made fully opaque before FadeOut, so the fade begins from full opacity.
        _screenFader.GetComponent<CanvasGroup>().alpha = 1;
        _screenFader.FadeOut();

        // With no profiles, this opens the new-profile dialog instead of filling toggles.
        ReloadProfiles();

        // Difficulty 0 means none has been chosen, so the first confirmed difficulty dialog leads
        // into play.
        if (ProfileManager.Instance.CurrentProfile.Difficulty == 0)
        {
            _openDiffFromPlay = true;
        }
        else
        {
            _openDiffFromPlay = false;
        }
        var link = Constants.GetStreamingAssetsPath() + "/link.txt";
        StartCoroutine(LoadLink(link));
    }

    private IEnumerator LoadLink(string url)
    {
        var data = new WWW(url);
        // Waits for the request to complete before its text is read.
        yield return data;
        var textData = data.text;
        if (textData != string.Empty)
        {
            _survey = textData;
        }
    }

    /// <summary>
    /// Toggles are filled in list order. Toggles beyond the profile count are hidden, and names
    /// beyond the toggle count get no toggle. Only the toggle whose text equals the current profile
    /// name is switched on.
    /// </summary>
    private void ReloadProfiles()
    {
        var profiles = ProfileManager.Instance.GetAllProfilesNames();
        if (profiles.Count == 0)
        {
            ButtonNewProfile();
            return;
        }

        _selectedProfile = ProfileManager.Instance.CurrentProfile.name;
        _currentPlayerNameText.text = ProfileManager.Instance.CurrentProfile.name;
        for (var i = 0; i < _toggleProfiles.Count; i++)
        {
            if (i < profiles.Count)
            {
                _toggleProfiles[i].gameObject.SetActive(true);
                // The first Text child, inactive ones included, serves as the label.
                var text = _toggleProfiles[i].GetComponentsInChildren<Text>(true)[0];
                text.text = profiles[i];
                if (text.text == ProfileManager.Instance.CurrentProfile.name)
                {
                    _toggleProfiles[i].isOn = true;
                }
                else
                {
                    _toggleProfiles[i].isOn = false;
                }
            }
            else
            {
                _toggleProfiles[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With no difficulty chosen, the difficulty dialog opens first with the flag set, so its OK
    /// comes back here.
    /// </summary>
    public void ButtonPlay()
    {
        if (ProfileManager.Instance.CurrentProfile.Difficulty == 0)
        {
            _openDiffFromPlay = true;
            SwitchDialog(_difficultyDialog);
        }
        else
        {
            // The scene loads in the fader's completion callback, after the fade.
            _screenFader.FadeIn(() =>
            {
                // A saved scene of "start" is replaced by Loc_01; any other name is loaded as
                // saved.
                if (ProfileManager.Instance.CurrentProfile.currentScene != "start")
                {
                    Application.LoadLevel(ProfileManager.Instance.CurrentProfile.currentScene);
                }
                else
                {
                    Application.LoadLevel("Loc_01");
                }
            });

        }
    }

    /// <summary>
    /// The getter also clears the flag, so a difficulty dialog opened through it returns to options
    /// on OK.
    /// </summary>
    public GameObject GetDifficultyDilaog()
    {
        _openDiffFromPlay = false;
        return _difficultyDialog;
    }

    public void ButtonOptions()
    {
        SwitchDialog(_optionsDialog.gameObject);
    }

    public void ButtonExtras()
    {
    }

    public void ButtonAchievements()
    {
    }

    public void ButtonProfile()
    {
        SwitchDialog(_profilesListDialog);
    }

    public void ButtonMoreGames()
    {
    }

    public void ButtonExit()
    {
        SwitchDialog(_quitDialog);
    }

    public void ButtonNewProfile()
    {
        // With no profiles, Cancel is made non-interactive, so this dialog cannot be left without
        // creating one.
        if (ProfileManager.Instance.GetAllProfilesNames().Count == 0)
        {
            _buttonNewProfileCancel.interactable = false;
        }
        else
        {
            // When exactly six profiles exist, the limit dialog opens instead.
            if (ProfileManager.Instance.GetAllProfilesNames().Count == 6)
            {
                SwitchDialog(_profilesMaxDialog);
                return;
            }
            _buttonNewProfileCancel.interactable = true;
        }
        SwitchDialog(_profileDialog);
    }

    public void ToggleProfile()
    {
        // Takes the first toggle that is both on and active; if none is, _selectedProfile keeps
        // its earlier value.
        foreach (var toggle in _toggleProfiles)
        {
            if (toggle.isOn && toggle.gameObject.activeInHierarchy)
            {
                _selectedProfile = toggle.GetComponentInChildren<Text>().text;
                break;
            }
        }
    }

    public void ButtonDeleteProfile()
    {
        SwitchDialog(_deleteDialog);
    }

    public void ButtonSelectProfile()
    {
        SwitchDialog(null);
        // The profile is loaded from its saved XML under the name from ToggleProfile, or under the
        // current name set by ReloadProfiles.
        ProfileManager.Instance.CurrentProfile = Profile.LoadXML(_selectedProfile);
        _currentPlayerNameText.text = ProfileManager.Instance.CurrentProfile.name;
    }

    public void ButtonProfileCancel()
    {
        SwitchDialog(_profilesListDialog);
    }

    public void ButtonProfileOk()
    {
        var newName = _inputFieldNewProfile.text;
        // A name is rejected when it matches an existing profile exactly (case-sensitive) or is
        // empty; both cases show the bad-profile dialog.
        foreach (var profileName in ProfileManager.Instance.GetAllProfilesNames())
        {
            if (newName == profileName)
            {
                SwitchDialog(_badProfileDialog);
                return;
            }
        }
        if (newName == string.Empty)
        {
            SwitchDialog(_badProfileDialog);
            return;
        }
        ProfileManager.Instance.CurrentProfile = ProfileManager.Instance.CreateNewProfile(newName);
        // The input resets to "Player" after 0.5 s, the same length as the dialog fade-out started
        // below.
        AddTimer(0.5f, () => _inputFieldNewProfile.text = "Player");
        _currentPlayerNameText.text = newName;
        SwitchDialog(null);
        ReloadProfiles();

        // The new profile's display settings apply at once; windowed mode uses 1366 by 768.
        Screen.fullScreen = ProfileManager.Instance.CurrentProfile.fullscreen;
        if (!ProfileManager.Instance.CurrentProfile.fullscreen)
        {
            Screen.SetResolution(1366, 768, false);
        }

        if (ProfileManager.Instance.CurrentProfile.use_default_cursor)
        {
            // This menu's presets come first; UIController's serve when Instance is not set.
            if (Instance)
            {
                Instance._cursorsHardwarePreset.CurrentCursorType = CursorType.Default;
            } else if (UIController.Instance)
            {
                UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Default;
            }
            
        }
        else
        {
            if (Instance)
            {
                Instance._cursorsPreset.CurrentCursorType = CursorType.Default;
            } else if (UIController.Instance)
            {
                UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Default;
            }
        }


        // Mixer parameters take the profile's stored values unchanged.
        AudioManager.Instance.audioMixer.SetFloat("MusicVolume", ProfileManager.Instance.CurrentProfile.music_volume);
        AudioManager.Instance.audioMixer.SetFloat("EffectsVolume", ProfileManager.Instance.CurrentProfile.effects_volume);
        AudioManager.Instance.audioMixer.SetFloat("VoiceVolume", ProfileManager.Instance.CurrentProfile.voice_volume);
        AudioManager.Instance.audioMixer.SetFloat("AmbientVolume", ProfileManager.Instance.CurrentProfile.ambients_volume);

        // Set so that confirming the difficulty dialog next continues into play.
        _openDiffFromPlay = true;
    }

    public void ButtonBadProfileOk()
    {
        SwitchDialog(_profileDialog);
    }

    public void ButtonProfilesMaxOk()
    {
        SwitchDialog(_profilesListDialog);
    }

    public void ButtonDeleteCancel()
    {
        SwitchDialog(_profilesListDialog);
    }

    public void ButtonDeleteOk()
    {
        // If this removes the last profile, ReloadProfiles switches to the new-profile dialog with
        // Cancel disabled.
        ProfileManager.Instance.DeleteProfile(_selectedProfile);
        SwitchDialog(_profilesListDialog);
        ReloadProfiles();
    }

    public void ButtonDifficultyOk()
    {
        if (_openDiffFromPlay)
        {
            SwitchDialog(null);
            // Cleared before ButtonPlay; if difficulty is still 0, ButtonPlay sets it again and
            // reopens this dialog.
            _openDiffFromPlay = false;
            ButtonPlay();
        }
        else
        {
            SwitchDialog(_optionsDialog.gameObject);
        }
    }

    public void ButtonDifficultyCancel()
    {
        SwitchDialog(_optionsDialog.gameObject);
    }

    public void ButtonOpenDifficultyCustom()
    {
        SwitchDialog(_difficultyCustomDialog);
    }

    public void ButtonCloseDifficultyCustom()
    {
        // Leaving the custom dialog with no difficulty chosen stores 4 and goes straight to play;
        // otherwise it returns to the difficulty dialog.
        if (ProfileManager.Instance.CurrentProfile.Difficulty == 0)
        {
            SwitchDialog(null);
            _openDiffFromPlay = false;
            ProfileManager.Instance.CurrentProfile.Difficulty = 4;
            ButtonPlay();
        }
        else
        {
            SwitchDialog(_difficultyDialog);
        }
    }

    public void ButtonQuitCancel()
    {
        // No argument closes the open dialog.
        SwitchDialog();
    }

    public void ButtonQuitOk()
    {
        Application.Quit();
    }

    /// <summary>
    /// If a dialog is open and another is requested, the old one fades out over 0.5 s and then the
    /// new one fades in. If a dialog is open and null is requested, it fades out and is then
    /// deactivated. If nothing is open, a requested dialog fades in at once; with null, nothing
    /// happens.
    /// </summary>
    public void SwitchDialog(GameObject dialog = null)
    {
        if (CurrentOpenedDialog != null)
        {
            if (dialog != null)
            {
                // The options dialog's Start runs again on every opening, before it is shown.
                if (dialog == _optionsDialog.gameObject)
                {
                    _optionsDialog.Start();
                }

                // The old dialog stops taking input at once, before its fade begins.
                CurrentOpenedDialog.GetComponent<CanvasGroup>().interactable = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().blocksRaycasts = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
                {
                    dialog.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
                    dialog.GetComponent<CanvasGroup>().interactable = true;
                    dialog.GetComponent<CanvasGroup>().blocksRaycasts = true;
                    // CurrentOpenedDialog changes only here, after the fade-out, so calls made
                    // during those 0.5 s still see the old dialog.
                    CurrentOpenedDialog = dialog;
                    // The input field is focused on every switch to a dialog, not only the profile
                    // dialog.
                    _inputFieldNewProfile.ActivateInputField();
                    _inputFieldNewProfile.Select();
                });
            }
            else
            {
                if (dialog == _optionsDialog.gameObject)
                {
                    _optionsDialog.Start();
                }

                CurrentOpenedDialog.GetComponent<CanvasGroup>().interactable = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().blocksRaycasts = false;
                CurrentOpenedDialog.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
                {
                    // The setter with null deactivates the faded dialog.
                    CurrentOpenedDialog = null;
                });
            }
        }
        else if (dialog != null)
        {
            if (dialog == _optionsDialog.gameObject)
            {
                _optionsDialog.Start();
            }

            // Fades from the dialog's current alpha up to 1 while it already takes input.
            dialog.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            dialog.GetComponent<CanvasGroup>().interactable = true;
            dialog.GetComponent<CanvasGroup>().blocksRaycasts = true;
            CurrentOpenedDialog = dialog;

            _inputFieldNewProfile.ActivateInputField();
            _inputFieldNewProfile.Select();
        }
    }
}
