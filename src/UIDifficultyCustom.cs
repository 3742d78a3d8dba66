/*
 * Edits the custom difficulty settings: seven toggles and two sliders mirror fields of the current
 * profile. Start copies the profile values into the controls. Select and SelectMenu copy them
 * back, save the profile XML, close the dialog through the in-game or main-menu controller, then
 * call Difficulty.SwitchDifficulty. Each slider label shows the rounded value followed by the
 * localized id_difficulty_sec text, taken from whichever UI controller exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIDifficultyCustom : MonoBehaviour
{
    [SerializeField]
    private Toggle _objectives;
    [SerializeField]
    private Toggle _tasks;
    [SerializeField]
    private Toggle _zt_plus;
    [SerializeField]
    private Toggle _glints;
    [SerializeField]
    private Toggle _ho_sparcles;
    [SerializeField]
    private Toggle _hint;
    [SerializeField]
    private Toggle _skip;
    [SerializeField]
    private Slider _hint_slider;
    [SerializeField]
    private Slider _skip_slider;
    [SerializeField]
    private Text _hint_text;
    [SerializeField]
    private Text _skip_text;

    /// <summary>
    /// Saves before closing; the close returns to the options dialog.
    /// </summary>
    public void Select()
    {
        ProfileManager.Instance.CurrentProfile._objectives = _objectives.isOn;
        ProfileManager.Instance.CurrentProfile._tasks = _tasks.isOn;
        ProfileManager.Instance.CurrentProfile._zt_plus = _zt_plus.isOn;
        ProfileManager.Instance.CurrentProfile._glints = _glints.isOn;
        ProfileManager.Instance.CurrentProfile._ho_sparcles = _ho_sparcles.isOn;
        ProfileManager.Instance.CurrentProfile._hint = _hint.isOn;
        ProfileManager.Instance.CurrentProfile._skip = _skip.isOn;
        ProfileManager.Instance.CurrentProfile._hint_slider = _hint_slider.value;
        ProfileManager.Instance.CurrentProfile._skip_slider = _skip_slider.value;
        ProfileManager.Instance.CurrentProfile.SaveXml();
        UIController.Instance.UIDialogsController.ButtonCloseDifficultyCustom();
        Difficulty.SwitchDifficulty();
    }

    public void SelectMenu()
    {
        ProfileManager.Instance.CurrentProfile._objectives = _objectives.isOn;
        ProfileManager.Instance.CurrentProfile._tasks = _tasks.isOn;
        ProfileManager.Instance.CurrentProfile._zt_plus = _zt_plus.isOn;
        ProfileManager.Instance.CurrentProfile._glints = _glints.isOn;
        ProfileManager.Instance.CurrentProfile._ho_sparcles = _ho_sparcles.isOn;
        ProfileManager.Instance.CurrentProfile._hint = _hint.isOn;
        ProfileManager.Instance.CurrentProfile._skip = _skip.isOn;
        ProfileManager.Instance.CurrentProfile._hint_slider = _hint_slider.value;
        ProfileManager.Instance.CurrentProfile._skip_slider = _skip_slider.value;
        // Unlike Select, the menu path closes the dialog before saving; both paths save the same
        // values.
        UIMenuController.Instance.ButtonCloseDifficultyCustom();
        ProfileManager.Instance.CurrentProfile.SaveXml();
        Difficulty.SwitchDifficulty();
    }

    public void Start()
    {
        _objectives.isOn = ProfileManager.Instance.CurrentProfile._objectives;
        _tasks.isOn = ProfileManager.Instance.CurrentProfile._tasks;
        _zt_plus.isOn = ProfileManager.Instance.CurrentProfile._zt_plus;
        _glints.isOn = ProfileManager.Instance.CurrentProfile._glints;
        _ho_sparcles.isOn = ProfileManager.Instance.CurrentProfile._ho_sparcles;
        _hint.isOn = ProfileManager.Instance.CurrentProfile._hint;
        _skip.isOn = ProfileManager.Instance.CurrentProfile._skip;
        _hint_slider.value = ProfileManager.Instance.CurrentProfile._hint_slider;
        _skip_slider.value = ProfileManager.Instance.CurrentProfile._skip_slider;
        // UIController is tried first; when it is missing, the menu controller's localization is
        // used, and with neither present the labels keep their text.
        if (UIController.Instance)
        {
            // A hint slider at 29.6 gives " 30 ", then the localized text, then " )".
            // Mathf.RoundToInt sends exact halves to the even integer, so 2.5 shows 2.
            _hint_text.text = " " + Mathf.RoundToInt(_hint_slider.value) + " " + UIController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
            _skip_text.text = " " + Mathf.RoundToInt(_skip_slider.value) + " " + UIController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
        }
        else if (UIMenuController.Instance)
        {
            _hint_text.text = " " + Mathf.RoundToInt(_hint_slider.value) + " " + UIMenuController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
            _skip_text.text = " " + Mathf.RoundToInt(_skip_slider.value) + " " + UIMenuController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
        }
    }

    /// <summary>
    /// Rebuilds both labels from the current slider values in the same format as Start. Only the
    /// labels change; the profile is written only by Select or SelectMenu.
    /// </summary>
    public void UpdateSliderText()
    {
        if (UIController.Instance)
        {
            _hint_text.text = " " + Mathf.RoundToInt(_hint_slider.value) + " " + UIController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
            _skip_text.text = " " + Mathf.RoundToInt(_skip_slider.value) + " " + UIController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
        }
        else if (UIMenuController.Instance)
        {
            _hint_text.text = " " + Mathf.RoundToInt(_hint_slider.value) + " " + UIMenuController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
            _skip_text.text = " " + Mathf.RoundToInt(_skip_slider.value) + " " + UIMenuController.Instance.LocalizationManager.LanguageManager.GetTextValue("id_difficulty_sec") + " )";
        }
    }
}
