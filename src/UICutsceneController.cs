/*
 * Runs cutscenes: it creates a cutscene prefab by name, hides the HUD and shows the cutscene
 * canvas, and offers text, video and step methods that the cutscene drives. Skip and SkipDialog
 * end a cutscene by destroying it, restoring the HUD and the profile's audio volumes, and calling
 * DeleteVideo half a second later. DeleteVideo re-enables control, runs the callback given to
 * StartCutscene and clears the video, after a screen fade when the cutscene asks for one.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UICutsceneController : MonoBehaviourEx
{
    [SerializeField]
    CharactersTextColorsPreset _textColorsPreset;

    [SerializeField]
    RawImage _rawImage;
    [SerializeField]
    CanvasGroup _textBack;
    [SerializeField]
    Text _text;
    [SerializeField]
    CanvasGroup _hudCanvas;
    [SerializeField]
    CanvasGroup _cutsceneCanvas;
    [SerializeField]
    GameObject _skipButton;

    [HideInInspector]
    public Cutscene _currentCutscene;
    /// <summary>
    /// Callback given to StartCutscene, run when DeleteVideo finishes.
    /// </summary>
    System.Action _currentCallback;
    public Text _clickToContinue;

    public void StartCutscene(string cutsceneName, System.Action callback = null)
    {
        UIController.Instance.GlintEnabled = false;
        _currentCutscene = Instantiate(Resources.Load<Cutscene>("Prefabs/Cutscenes/" + cutsceneName));
        _currentCallback = callback;
        AddTimer(0.1f, () =>
        {
            // Music and effects are silenced at -80 only when the first step has both video and
            // dialog audio and the cutscene disables location music.
            if (_currentCutscene._cutsceneSteps[0].Video != null && _currentCutscene._cutsceneSteps[0].AudioDialog != null && _currentCutscene._disableLocationMusic)
            {
                AudioManager.Instance.audioMixer.SetFloat("MusicVolume", -80f);
                AudioManager.Instance.audioMixer.SetFloat("EffectsVolume", -80f);
            }
            _skipButton.SetActive(_currentCutscene.Skippable);
        });
        UIController.Instance.controlEnabled = false;
        _hudCanvas.DOFade(0, 0.2f);
        _hudCanvas.interactable = false;
        _hudCanvas.blocksRaycasts = false;
        _cutsceneCanvas.DOFade(1, 0.5f);
        _cutsceneCanvas.interactable = true;
        _cutsceneCanvas.blocksRaycasts = true;
        // An open zoom is closed one second later, while the cutscene canvas fades in.
        if (UIController.Instance.UiZoomController.CurrentOpenedZoom)
        {
            AddTimer(1f, () =>
            {
                UIController.Instance.UiZoomController.ButtonCloseZoom();                
            });
        }
    }

    public void ClickToContinueSwitcher(bool on)
    {
      _clickToContinue.enabled = on;
    }

    public void NextStep()
    {
        _currentCutscene.ButtonNextStep();
    }

    public void Skip()
    { 
        // Removes the first step's dialog audio source only for cutscenes that open with a video
        // carrying dialog audio.
        if (_currentCutscene._cutsceneSteps[0].Video != null && _currentCutscene._cutsceneSteps[0].AudioDialog != null)
        {
            AudioManager.Instance.DeleteSoundAudioSource("audio/"+_currentCutscene._cutsceneSteps[0].AudioDialog.name);
        }
        UIController.Instance.GlintEnabled = true;
        Destroy(_currentCutscene.gameObject);
        _hudCanvas.DOFade(1, 0.5f);
        _hudCanvas.interactable = true;
        _hudCanvas.blocksRaycasts = true;
        _cutsceneCanvas.DOFade(0, 0.2f);
        _cutsceneCanvas.interactable = false;
        _cutsceneCanvas.blocksRaycasts = false;
        _textBack.DOFade(0, 0.2f);
        _textBack.interactable = false;
        _textBack.blocksRaycasts = false;
        _skipButton.SetActive(false);
        float musicVolume = ProfileManager.Instance.CurrentProfile.music_volume;
        float effectsVolume = ProfileManager.Instance.CurrentProfile.effects_volume;
        // Profile volumes at or below -39 count as silence: -39 becomes -80, while -20 is kept;
        // the mixer then moves to these values over one second.
        if (ProfileManager.Instance.CurrentProfile.music_volume <= -39f)
        {
            musicVolume = -80f;
        }
        if (ProfileManager.Instance.CurrentProfile.effects_volume <= -39f)
        {
            effectsVolume = -80f;
        }
        AudioManager.Instance.audioMixer.DOSetFloat("MusicVolume", musicVolume, 1f);
        AudioManager.Instance.audioMixer.DOSetFloat("EffectsVolume", effectsVolume, 1f);
        AddTimer(0.5f, () => DeleteVideo());
    }    

    public void SkipDialog()
    {
        // For cutscenes with no opening video, the dialog audio removed belongs to the step before
        // _currentStepIndex, so that index must be at least 1 here.
        if (_currentCutscene._cutsceneSteps[0].Video == null && _currentCutscene._cutsceneSteps[_currentCutscene._currentStepIndex - 1].AudioDialog != null)
        {
            AudioManager.Instance.DeleteSoundAudioSource("audio/" + _currentCutscene._cutsceneSteps[_currentCutscene._currentStepIndex - 1].AudioDialog.name);
        }
        UIController.Instance.GlintEnabled = true;
        Destroy(_currentCutscene.gameObject);
        _hudCanvas.DOFade(1, 0.5f);
        _hudCanvas.interactable = true;
        _hudCanvas.blocksRaycasts = true;
        _cutsceneCanvas.DOFade(0, 0.2f);
        _cutsceneCanvas.interactable = false;
        _cutsceneCanvas.blocksRaycasts = false;
        _textBack.DOFade(0, 0.2f);
        _textBack.interactable = false;
        _textBack.blocksRaycasts = false;
        _skipButton.SetActive(false);
        float musicVolume = ProfileManager.Instance.CurrentProfile.music_volume;
        float effectsVolume = ProfileManager.Instance.CurrentProfile.effects_volume;
        if (ProfileManager.Instance.CurrentProfile.music_volume <= -39f)
        {
            musicVolume = -80f;
        }
        if (ProfileManager.Instance.CurrentProfile.effects_volume <= -39f)
        {
            effectsVolume = -80f;
        }
        AudioManager.Instance.audioMixer.DOSetFloat("MusicVolume", musicVolume, 1f);
        AudioManager.Instance.audioMixer.DOSetFloat("EffectsVolume", effectsVolume, 1f);
        AddTimer(0.5f, () => DeleteVideo());
    }

    public void SetText(string id, string characterName)
    {
        // A null id hides the text background instead of showing text.
        if (id == null)
        {
            _textBack.DOFade(0, 0.2f);
        }
        else
        {
            _textBack.DOFade(1, 0.2f);
            // First throws if the preset has no colour for characterName, so every speaking
            // character needs an entry.
            _text.color = _textColorsPreset.CharactersColors.First(x => x.CharacterName == characterName).TextColor;
            _text.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(id);
        }
    }

    public void SetVideo(MovieTexture video)
    {
        UIController.Instance.GlintEnabled = false;
        _rawImage.gameObject.SetActive(true);
        _rawImage.texture = video;
        // The movie is started here, after being placed on the now-active image.
        MovieTexture movie = _rawImage.texture as MovieTexture;
        movie.Play();
    }

    public void DeleteVideo()
    {
        UIController.Instance.UiZoomController._zoomFader.DOFade(0, 0.5f);
        Action closureAction = new Action(()=> 
        {
            UIController.Instance.controlEnabled = true;
            if (_currentCallback != null)
                _currentCallback();
            _rawImage.gameObject.SetActive(false);
            _rawImage.texture = null;
            // Frees the movie and other assets that are no longer referenced once the texture is
            // cleared.
            Resources.UnloadUnusedAssets();
        });
        // With FinishWithFade the cleanup and callback wait for the screen fader's fade-in to
        // finish; otherwise they run at once.
        if (_currentCutscene.FinishWithFade)
        {
            Debug.Log("video fin");
            UIController.Instance.ScreenFader.FadeIn(closureAction);
        }
        else
        {
            closureAction();
        }
    }
}
