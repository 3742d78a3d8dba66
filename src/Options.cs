/*
 * Drives an options dialog that reads its controls from the current profile and writes them back.
 * Start fills the toggles and sliders from the profile, pushes muted volumes to the mixer and
 * picks a cursor preset. The volume setters change the audio mixer at once, while Ok copies every
 * control into the profile, saves it, applies fullscreen and closes the dialog. Cancel fades the
 * panel out and closes without saving. Each dialog switch checks the menu controller first and
 * falls back to the in-game UIController.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviourEx
{

    [SerializeField]
    private Toggle fullscreen;

    [SerializeField]
    private Toggle hardwareCursor;

    [SerializeField]
    private Slider musicVolume;

    [SerializeField]
    private Slider effectsVolume;

    [SerializeField]
    private Slider voiceVolume;

    [SerializeField]
    private Slider ambientVolume;

    [SerializeField]
    private Button okBtn;

    [SerializeField]
    private Button difficultBtn;

    [SerializeField]
    private Button cancelBtn;

    private CanvasGroup canvasGroup;    


    private bool _fullscreen;

    public void Fullscreen()
    {
        _fullscreen = fullscreen.isOn;
    }

    public void HardwareCursor()
    {
        if (hardwareCursor.isOn)
        {
            ProfileManager.Instance.CurrentProfile.use_default_cursor = false;                        
        }
        else
        {
            ProfileManager.Instance.CurrentProfile.use_default_cursor = true;
        }
    }


    public void SetMusicVolume(float val)
    {
        // Values below -39 snap to -80, Unity's mixer volume floor of -80 dB, so the bottom of the
        // slider is silence; for example -39.5 becomes -80, while -39 is passed on as it is.
        if (val < -39f)
        {
            val = -80f;
        }
        // The string must match a parameter exposed on the mixer asset; SetFloat returns false and
        // changes nothing if it does not.
        AudioManager.Instance.audioMixer.SetFloat("MusicVolume", val);
    }

    public void SetEffectsVolume(float val)
    {
        if (val < -39f)
        {
            val = -80f;
        }
        AudioManager.Instance.audioMixer.SetFloat("EffectsVolume", val);
    }

    public void SetVoiceVolume(float val)
    {
        if (val < -39f)
        {
            val = -80f;
        }
        AudioManager.Instance.audioMixer.SetFloat("VoiceVolume", val);
    }

    public void SetAmbientVolume(float val)
    {
        if (val < -39f)
        {
            val = -80f;
        }
        AudioManager.Instance.audioMixer.SetFloat("AmbientVolume", val);
    }

    public void ButtonOptionsDifficulty()
    {
        // When both controllers exist, the menu one wins; Unity's bool test on Instance also
        // treats a destroyed object as absent.
        if (UIMenuController.Instance)
        {
            UIMenuController.Instance.SwitchDialog(UIMenuController.Instance.GetDifficultyDilaog());
        }
        else if (UIController.Instance)
        {
            UIController.Instance.UIDialogsController.SwitchDialog(UIController.Instance.UIDialogsController.GetDifficultyDilaog());
        }    
    }

    

    public void ButtonOptionsCancel()
    {
        // Input is switched off at once rather than after the half-second fade, so the fading
        // panel takes no clicks.
        GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        if (UIMenuController.Instance)
        {
            // In the menu no dialog follows, while in game the menu dialog is shown again.
            UIMenuController.Instance.SwitchDialog(null);
        }
        else if (UIController.Instance)
        {
            UIController.Instance.UIDialogsController.SwitchDialog(UIController.Instance.UIDialogsController.GetMenuDilaog());
        }
    }

    public void ButtonOptionsOk()
    {
        // The profile and Screen.fullScreen below both get the toggle states.
        ProfileManager.Instance.CurrentProfile.fullscreen = fullscreen.isOn;
        ProfileManager.Instance.CurrentProfile.use_default_cursor = hardwareCursor.isOn;
        ProfileManager.Instance.CurrentProfile.music_volume = musicVolume.value;
        ProfileManager.Instance.CurrentProfile.effects_volume = effectsVolume.value;
        ProfileManager.Instance.CurrentProfile.voice_volume = voiceVolume.value;
        ProfileManager.Instance.CurrentProfile.ambients_volume = ambientVolume.value;
        // One save covers all six fields, so it runs after they are set.
        ProfileManager.Instance.CurrentProfile.SaveXml();

        // Fullscreen changes only here, on Ok; the toggle alone does not switch the screen mode.
        Screen.fullScreen = fullscreen.isOn;

        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        

        if (UIMenuController.Instance)
        {
            UIMenuController.Instance.SwitchDialog(null);
        }
        else if (UIController.Instance)
        {
            UIController.Instance.UIDialogsController.SwitchDialog(UIController.Instance.UIDialogsController.GetMenuDilaog());
        }
    }


    public void Start()
    {                
        fullscreen.isOn = ProfileManager.Instance.CurrentProfile.fullscreen;
        hardwareCursor.isOn = ProfileManager.Instance.CurrentProfile.use_default_cursor;
        musicVolume.value = ProfileManager.Instance.CurrentProfile.music_volume;
        effectsVolume.value = ProfileManager.Instance.CurrentProfile.effects_volume;
        voiceVolume.value = ProfileManager.Instance.CurrentProfile.voice_volume;
        ambientVolume.value = ProfileManager.Instance.CurrentProfile.ambients_volume;

        // Only stored volumes below -39 are sent to the mixer here, as -80; higher stored values
        // are not passed to the mixer by Start.
        if(ProfileManager.Instance.CurrentProfile.music_volume < -39)
        {
            SetMusicVolume(-80);
        }
        if (ProfileManager.Instance.CurrentProfile.effects_volume < -39)
        {
            SetEffectsVolume(-80);
        }
        if (ProfileManager.Instance.CurrentProfile.voice_volume < -39)
        {
            SetVoiceVolume(-80);
        }
        if (ProfileManager.Instance.CurrentProfile.ambients_volume < -39)
        {
            SetAmbientVolume(-80);
        }

        // The toggle picks the hardware or software cursor preset, each set to its Default cursor,
        // and the profile flag is set to match without saving.
        if(hardwareCursor.isOn)
        {
            if (UIMenuController.Instance)
                UIMenuController.Instance._cursorsHardwarePreset.CurrentCursorType = CursorType.Default;
            else if (UIController.Instance)
                UIController.Instance.CursorsHardwarePreset.CurrentCursorType = CursorType.Default;
            ProfileManager.Instance.CurrentProfile.use_default_cursor = true;
        }
        else
        {
            if (UIMenuController.Instance)
                UIMenuController.Instance._cursorsPreset.CurrentCursorType = CursorType.Default;
            else if (UIController.Instance)
                UIController.Instance.CursorsPreset.CurrentCursorType = CursorType.Default;
            ProfileManager.Instance.CurrentProfile.use_default_cursor = false;
        }            
    }
}
