/*
 * Fountain lightbulb whose IsActive flag the controller reads for a win; on plays Fade_in and off
 * plays Idle.
 */
using UnityEngine;

public class FountainMGLightBulb : MonoBehaviour
{
    public bool IsActive
    {
        get;
        private set;
    }

    [SerializeField]
    Animator animator;

    public void SetActive(bool value) 
    {
        IsActive = value;
        if (value)
        {
            animator.Play("Fade_in");
        }
        else
        {
            animator.Play("Idle");
        }
    }
}
