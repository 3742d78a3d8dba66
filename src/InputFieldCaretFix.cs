/*
 * Holds two offsets and a caret object for other code to read.
 */
using UnityEngine;

public class InputFieldCaretFix : MonoBehaviourEx
{
    public float fixX;
    public float fixY;
    public GameObject caret;
}
