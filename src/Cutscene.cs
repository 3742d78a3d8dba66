using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component of a cutscene prefab (Resources/Prefabs/Cutscenes) that UICutsceneController
/// instantiates. It plays its steps one after another: the first at Start, each further one on
/// ButtonNextStep; past the last step the cutscene ends.
/// </summary>
public class Cutscene : MonoBehaviour
{
    public List<CutsceneStep> _cutsceneSteps;
    /// <summary>
    /// Index of the next step to play, i.e. the number of steps played so far.
    /// </summary>
    public int _currentStepIndex;
    public bool Skippable;
    public bool FinishWithFade;
    public bool _disableLocationMusic;

    void Start()
    {
        ButtonNextStep();
    }

    public void ButtonNextStep()
    {
        if (_currentStepIndex >= _cutsceneSteps.Count)
        {
            Skip();
            return;
        }
        CutsceneStep step = _cutsceneSteps[_currentStepIndex];
        _currentStepIndex++;

        UICutsceneController controller = UIController.Instance.UICutsceneController;
        // An unset text id is an empty string in a serialized step; null hides the subtitle.
        controller.SetText(string.IsNullOrEmpty(step.TextId) ? null : step.TextId, step.CharacterName);
        if (step.Video != null)
        {
            controller.SetVideo(step.Video);
        }
        if (step.AudioDialog != null)
        {
            // Named "audio/<clip>" like the sources UICutsceneController deletes on skip.
            AudioManager.Instance.CreateSoundAudioSource("audio/" + step.AudioDialog.name, 1f, true);
        }
    }

    /// <summary>
    /// Ends the cutscene through UICutsceneController: a video cutscene (its first step has a
    /// video) with Skip, a dialogue with SkipDialog, which stops the voice of the step last played.
    /// </summary>
    public void Skip()
    {
        if (_cutsceneSteps[0].Video != null)
        {
            UIController.Instance.UICutsceneController.Skip();
        }
        else
        {
            UIController.Instance.UICutsceneController.SkipDialog();
        }
    }
}
