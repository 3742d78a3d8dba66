/*
 * Exposes the text label of a minigame help dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinigameHelpDialog : MonoBehaviourEx
{
    public Text text;
}
