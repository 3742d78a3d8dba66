/*
 * Arrow button for the fountain puzzle that turns 90 degrees clockwise whenever the controller
 * raises WrongButton, and steps its direction Up, Right, Down, Left and back to Up when the tween
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FountainMGButton : MonoBehaviour
{
    public enum BDirection
    {
        Up, Right, Down, Left
    }

    public BDirection bDirection;

    [SerializeField]
    private float rotationDuration = 0.5f;
    
    private void Start()
    {
        FountainMGController.Instance.WrongButton += RotateRight;
    }

    private void OnDestroy()
    {
        FountainMGController.Instance.WrongButton -= RotateRight;
    }

    public void RotateRight()
    {
        // The button stays blocked until the tween completes, so the direction value and the shown
        // angle stay in step.
        gameObject.GetComponent<Button>().interactable = false;
        transform.DORotate(new Vector3(0, 0, this.transform.eulerAngles.z - 90), rotationDuration).OnComplete(() =>
        {
            if (bDirection != BDirection.Left)
                bDirection++;
            else
            {
                bDirection = BDirection.Up;
            }
            gameObject.GetComponent<Button>().interactable = true;
        });
        AudioManager.Instance.CreateSoundAudioSource("audio/FountainMG_click", 0.8f);
    }

}
