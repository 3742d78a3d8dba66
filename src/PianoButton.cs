/*
 * Piano lamp sprite that fades in or out over 0.25 s. On an error it snaps to transparent, fades
 * in and then fades out again.
 */
using DG.Tweening;
using UnityEngine;

public class PianoButton : MonoBehaviourEx
{
    [SerializeField]
    private const float fadeTime = 0.25f;
    public void SetLight(bool isLighted)
    {
        if (isLighted)
        {
            GetComponent<SpriteRenderer>().DOFade(1, fadeTime);
        }
        else
        {
            GetComponent<SpriteRenderer>().DOFade(0, fadeTime);
        }
    }

    public void ErrorBlink()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 0);
        GetComponent<SpriteRenderer>().DOFade(1, fadeTime).OnComplete(() =>
        {
            GetComponent<SpriteRenderer>().DOFade(0, fadeTime);
        });

    }

}
