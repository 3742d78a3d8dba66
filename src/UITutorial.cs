/*
 * Shows tutorial steps from list, indexed by step number: two arrows, a highlight zone, a
 * localized dialog and a skip button, each faded with DOTween. The profile's tutorial value sets
 * the mode: 0 makes start, end and hide return early, 1 runs ordinary steps, and 2 also allows
 * steps marked as features. EndCurrentTutorialStep checks the step's end gamepoint, then chains 5
 * to 6 and 8 to 9, hides at 11, and otherwise clears the step. StartTutorialStep records the step
 * before checking the mode, so CurrentTutorialStep is set even when nothing shows.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UITutorial : MonoBehaviourEx
{
    [SerializeField]
    private GameObject _arrow1;
    [SerializeField]
    private GameObject _arrow2;
    [SerializeField]
    private GameObject _dialog;
    [SerializeField]
    private Text _dialogText;
    [SerializeField]
    private GameObject _zone;
    /// <summary>
    /// Null means no step is active; UIMGController.StorySkip reads it.
    /// </summary>
    private int? _currentTutorialStep = null;

    [SerializeField]
    private CanvasGroup _skipBtn;

    public List<TutorialStep> list;
    void Start () {

    }

    /// <summary>
    /// step indexes list directly, so it must be in range. Each arrow and the zone take a
    /// transform's anchored position first, then a nonzero fixed position, and otherwise stay where
    /// they were and are not faded in.
    /// </summary>
    public void StartTutorialStep(int step)
    {
        CurrentTutorialStep = step;
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            return;
        }

        else if (ProfileManager.Instance.CurrentProfile.tutorial !=2 &&  list[step].isFeature)
        {
            return;
        }

        if (list[step].transform1 != null)
        {
            _arrow1.GetComponent<RectTransform>().anchoredPosition = list[step].transform1.GetComponent<RectTransform>().anchoredPosition;
            _arrow1.transform.localRotation = Quaternion.Euler(list[step].arrow1Rot);
            _arrow1.GetComponent<Image>().DOFade(1f, 0.2f);
        }
        else if (list[step].arrow1 != Vector2.zero)
        {
            // Reached only when transform1 is unset; a zero vector counts as unset, so an arrow
            // cannot be placed exactly at the origin.
            _arrow1.GetComponent<RectTransform>().anchoredPosition = list[step].arrow1;
            _arrow1.transform.localRotation = Quaternion.Euler(list[step].arrow1Rot);
            _arrow1.GetComponent<Image>().DOFade(1f, 0.2f);
        }

        if (list[step].transform2 != null)
        {
            _arrow2.GetComponent<RectTransform>().anchoredPosition = list[step].transform2.GetComponent<RectTransform>().anchoredPosition;
            _arrow2.transform.localRotation = Quaternion.Euler(list[step].arrow2Rot);
            _arrow2.GetComponent<Image>().DOFade(1f, 0.2f);
        }
        else if (list[step].arrow2 != Vector2.zero)
        {
            _arrow2.GetComponent<RectTransform>().anchoredPosition = list[step].arrow2;
            _arrow2.transform.localRotation = Quaternion.Euler(list[step].arrow2Rot);
            _arrow2.GetComponent<Image>().DOFade(1f, 0.2f);
        }

        if (list[step].zoneTransformPosition != null)
        {
            _zone.GetComponent<RectTransform>().anchoredPosition = list[step].zoneTransformPosition.GetComponent<RectTransform>().anchoredPosition;
            // zoneScale scales the zone evenly on all three axes; the default of 1 keeps its size.
            _zone.GetComponent<RectTransform>().localScale = new Vector3(list[step].zoneScale, list[step].zoneScale, list[step].zoneScale);
            _zone.SetActive(true);
        }
        else if (list[step].zonePosition != Vector2.zero)
        {
            _zone.GetComponent<RectTransform>().anchoredPosition = list[step].zonePosition;
            _zone.GetComponent<RectTransform>().localScale = new Vector3(list[step].zoneScale, list[step].zoneScale, list[step].zoneScale);
            _zone.SetActive(true);
        }

        _dialog.GetComponent<RectTransform>().anchoredPosition = list[step].dialogPos;
        _dialogText.text = UIController.Instance.LocalizationManager.LanguageManager.GetTextValue(list[step].dialogTextId);
        _dialog.GetComponent<CanvasGroup>().DOFade(1f, 0.2f);
        _dialog.GetComponent<CanvasGroup>().interactable = true;
        _dialog.GetComponent<CanvasGroup>().blocksRaycasts = true;

        // The skip button becomes clickable only after its 0.2 s fade-in completes.
        _skipBtn.DOFade(1f, 0.2f).OnComplete(() =>
        {
            _skipBtn.blocksRaycasts = true;
            _skipBtn.interactable = true;
        });
    }

    public int? CurrentTutorialStep
    {
        get { return _currentTutorialStep; }
        set { _currentTutorialStep = value; }
    }

    /// <summary>
    /// In modes other than 2, a feature step was recorded but not shown, and this returns without
    /// clearing it.
    /// </summary>
    public void EndCurrentTutorialStep()
    {
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            return;
        }
        else if (CurrentTutorialStep != null && ProfileManager.Instance.CurrentProfile.tutorial != 2)
        {
            if (list[(int)CurrentTutorialStep].isFeature)
            {
                return;
            }
        }

        // An empty string means no gamepoint is checked when the step ends.
        if (CurrentTutorialStep != null && list[(int)CurrentTutorialStep].checkGamepointOnEnd != string.Empty)
        {
            GamepointManager.Instance.Check(list[(int)CurrentTutorialStep].checkGamepointOnEnd);
        }

        // Step 5 chains into 6 and 8 into 9 without fading out, so any arrow or the zone that the
        // next step leaves unset stays as the previous step left it.
        if (CurrentTutorialStep == 5)
        {
            StartTutorialStep(6);
        }
        else if (CurrentTutorialStep == 8)
        {
            StartTutorialStep(9);
        }
        else if (CurrentTutorialStep == 11)
        {
            // Step 11 is only hidden, through the hide method's own mode checks.
            HideCurrentTutorialStep();
        }
        else
        {
            CurrentTutorialStep = null;
            _arrow1.GetComponent<Image>().DOFade(0f, 0.2f);
            _arrow2.GetComponent<Image>().DOFade(0f, 0.2f);
            _dialog.GetComponent<CanvasGroup>().DOFade(0f, 0.2f);
            _dialog.GetComponent<CanvasGroup>().interactable = false;
            _dialog.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _zone.SetActive(false);

            // Raycasts stay blocked until the fade-out finishes, so the skip button is still
            // clickable for about 0.2 s.
            _skipBtn.DOFade(0f, 0.2f).OnComplete(() =>
            {
                _skipBtn.blocksRaycasts = false;
                _skipBtn.interactable = false;
            });
        }
    }

    /// <summary>
    /// Fades everything out and clears the step without checking its end gamepoint.
    /// </summary>
    public void HideCurrentTutorialStep()
    {
        if (ProfileManager.Instance.CurrentProfile.tutorial == 0)
        {
            return;
        }
        else if (CurrentTutorialStep != null && ProfileManager.Instance.CurrentProfile.tutorial != 2)
        {
            if (list[(int)CurrentTutorialStep].isFeature)
            {
                return;
            }
        }

        CurrentTutorialStep = null;
        _arrow1.GetComponent<Image>().DOFade(0f, 0.2f);
        _arrow2.GetComponent<Image>().DOFade(0f, 0.2f);
        _dialog.GetComponent<CanvasGroup>().DOFade(0f, 0.2f);
        _dialog.GetComponent<CanvasGroup>().interactable = false;
        _dialog.GetComponent<CanvasGroup>().blocksRaycasts = false;

        _skipBtn.DOFade(0f, 0.2f).OnComplete(() =>
        {
            _skipBtn.blocksRaycasts = false;
            _skipBtn.interactable = false;
        });
        _zone.SetActive(false);
    }

    /// <summary>
    /// justFeatures selects mode 2, otherwise mode 1; no step is started or changed.
    /// </summary>
    public void EnableTutorial(bool justFeatures = false)
    {
        if (justFeatures)
        {
            ProfileManager.Instance.CurrentProfile.tutorial = 2;
        }
        else
        {
            ProfileManager.Instance.CurrentProfile.tutorial = 1;
        }
    }

    /// <summary>
    /// Hides first, while the mode is still nonzero, because HideCurrentTutorialStep returns early
    /// in mode 0.
    /// </summary>
    public void DisableTutorial()
    {
        HideCurrentTutorialStep();
        ProfileManager.Instance.CurrentProfile.tutorial = 0;
    }

    public void DisableTutorialConfim()
    {
        UIController.Instance.UIDialogsController.ButtonTutorialConfimShow();
    }
}
