/*
 * Maps the difficulty toggles to the profile's numeric Difficulty (1 easy, 2 advanced, 3 hard, 4
 * custom) and loads the matching preset for the first three. Start sets the toggles back from the
 * profile. Select returns through the in-game dialog controller and SelectMenu through the
 * main-menu controller, and both then call Difficulty.SwitchDifficulty.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIDifficulty : MonoBehaviour
{
    [SerializeField]
    private Toggle _easy;
    [SerializeField]
    private Toggle _advanced;
    [SerializeField]
    private Toggle _hard;
    [SerializeField]
    private Toggle _custom;
    [SerializeField]
    private Button _select;

    public void Select()
    {
        // The first toggle that is on wins. With none on, the profile is left unchanged and the
        // dialog stays open, but SwitchDifficulty still runs.
        if (_easy.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 1;
            ProfileManager.Instance.CurrentProfile.LoadDifficilty(DifficultyTypes.Easy);
            UIController.Instance.UIDialogsController.ButtonOkDifficultyDialog();
        }
        else if (_advanced.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 2;
            ProfileManager.Instance.CurrentProfile.LoadDifficilty(DifficultyTypes.Advanced);
            UIController.Instance.UIDialogsController.ButtonOkDifficultyDialog();
        }
        else if (_hard.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 3;
            ProfileManager.Instance.CurrentProfile.LoadDifficilty(DifficultyTypes.Hard);
            UIController.Instance.UIDialogsController.ButtonOkDifficultyDialog();
        }
        else if (_custom.isOn)
        {
            // Custom loads no preset, so the profile keeps the custom flags written by the custom
            // difficulty dialog.
            ProfileManager.Instance.CurrentProfile.Difficulty = 4;
            UIController.Instance.UIDialogsController.ButtonOkDifficultyDialog();
        }
        Difficulty.SwitchDifficulty();
    }

    /// <summary>
    /// Same as Select, but for the main menu, closing through UIMenuController.
    /// </summary>
    public void SelectMenu()
    {
        if (_easy.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 1;
            ProfileManager.Instance.CurrentProfile.LoadDifficilty(DifficultyTypes.Easy);
            UIMenuController.Instance.ButtonDifficultyOk();
        }
        else if (_advanced.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 2;
            ProfileManager.Instance.CurrentProfile.LoadDifficilty(DifficultyTypes.Advanced);
            UIMenuController.Instance.ButtonDifficultyOk();
        }
        else if (_hard.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 3;
            ProfileManager.Instance.CurrentProfile.LoadDifficilty(DifficultyTypes.Hard);
            UIMenuController.Instance.ButtonDifficultyOk();
        }
        else if (_custom.isOn)
        {
            ProfileManager.Instance.CurrentProfile.Difficulty = 4;
            UIMenuController.Instance.ButtonDifficultyOk();
        }
        Difficulty.SwitchDifficulty();
    }

    public void Start()
    {
        // 0 means none chosen yet; it shows as Easy and stays 0 until a choice is made.
        int difficulty = ProfileManager.Instance.CurrentProfile.Difficulty;

        // Values outside 0 to 4 turn no toggle on here.
        switch (difficulty)
        {
            case 0:
                _easy.isOn = true;
                break;
            case 1:
                _easy.isOn = true;
                break;
            case 2:
                _advanced.isOn = true;
                break;
            case 3:
                _hard.isOn = true;
                break;
            case 4:
                _custom.isOn = true;
                break;
        }
    }
}
