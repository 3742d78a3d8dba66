/*
 * Builds the location map, in which each LocBtn entry pairs a level name with its button and three
 * indicator images. Start sets each button's availability from pathfinding and marks the current
 * level with an arrow. It then flags levels that have open tasks when the profile enables task
 * hints, and computes check marks. In one tutorial stage it limits the map to three buttons and
 * starts step 12. SelectLevel travels to another level and blocks repeat presses until a 0.5 s
 * timer clears the dialog.
 */
using DG.Tweening;
using SmartLocalization;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMap : MonoBehaviourEx
{
    [Serializable]
    public class LocBtn
    {
        public string LevelName;
        public Button LevelButton;
        public Image arrow;
        public Image task;
        public Image checkMark;
        /// <summary>
        /// Every gamepoint listed here must be checked for the level's check mark; an empty list
        /// gives the mark as soon as the marks are computed.
        /// </summary>
        public List<string> checkVarLoc = new List<string>();
    }

    public List<LocBtn> buttons;

    /// <summary>
    /// Set while a trip is underway, so a second press within 0.5 s does nothing.
    /// </summary>
    private bool blockGo;

    public GameObject tutorialZone;

    public void Start()
    {
        List<string> l = new List<string>();
        if (ProfileManager.Instance.CurrentProfile._tasks)
        {
            l = MapHint.MapExclamationMark();
        }

        foreach (var item in buttons)
        {
            item.LevelButton.interactable = UIController.Instance.pathfind.CheckLocationAvaliable(item.LevelName);
            item.task.enabled = false;
            

            // The first two underscore-separated parts of the scene name are compared; for
            // example, loc01_a_b becomes loc01_a.
            var s = Application.loadedLevelName.Split(Convert.ToChar("_"));
            var name = s[0] + "_" + s[1];
            if (name == item.LevelName)
            {
                item.arrow.enabled = true;
            }
            else
            {
                item.arrow.enabled = false;
            }

            if (l != null)
            {

                foreach (var ss in l)
                {
                    // Substring match: any hint string that contains the level name flags it, but
                    // only if its button is reachable.
                    if (ss.Contains(item.LevelName) && item.LevelButton.interactable)
                    {
                        item.task.enabled = true;
                    }
                }
            }

            // Runs inside the loop, so the first button always ends up disabled.
            buttons[0].LevelButton.interactable = false;
        }

        checkMarkLevel();

        // Between tutorial steps 11 and 12, only buttons 1 to 3 stay usable and the tutorial zone
        // is shown; the check marks were already computed with the earlier interactable states.
        if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && GamepointManager.Instance.Checked("tutorial_step11") && !GamepointManager.Instance.Checked("tutorial_step12"))
        {
            foreach (var item in buttons)
            {
                item.LevelButton.interactable = false;
            }

            tutorialZone.SetActive(true);
            buttons[0].LevelButton.interactable = false;
            buttons[1].LevelButton.interactable = true;
            buttons[2].LevelButton.interactable = true;
            buttons[3].LevelButton.interactable = true;

            UIController.Instance.UITutorial.StartTutorialStep(12);
        }
    }

    public void TutorialStep11()
    {
        if (ProfileManager.Instance.CurrentProfile.tutorial == 1 && GamepointManager.Instance.Checked("tutorial_step11") && !GamepointManager.Instance.Checked("tutorial_step12"))
        {
            tutorialZone.SetActive(false);
            UIController.Instance.UITutorial.EndCurrentTutorialStep();
        }
    }

    public void SelectLevel(string locationName)
    {
        // Choosing the level already loaded shows a message instead; a press while blocked does
        // nothing.
        if (Application.loadedLevelName != locationName && !blockGo)
        {
            blockGo = true;

            UIController.Instance.GoTo(locationName);

            AddTimer(0.5f, () =>
            {
                UIController.Instance.UIDialogsController.SwitchDialog(null);
                blockGo = false;
            });
        }
        else if (Application.loadedLevelName == locationName)
        {
            UIController.Instance.UIBBTController.ShowBBT("id_im_here_map");
        }        
    }

    /// <summary>
    /// Gamepoints are counted only while the button is interactable, so an unreachable level with a
    /// non-empty list gets no mark.
    /// </summary>
    public void checkMarkLevel()
    {
        foreach (var item in buttons)
        {
            int coun = 0;
            item.checkMark.enabled = false;
            foreach (var check in item.checkVarLoc)
            {                
                if (GamepointManager.Instance.Checked(check) && item.LevelButton.interactable)
                {
                    coun++;
                }
            }

            if (coun == item.checkVarLoc.Count)
            {
                item.checkMark.enabled = true;
            }
        }
    }
}
