using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIMoviePlayer : MonoBehaviourEx
{
    [SerializeField]
    private RawImage _rawImage;
    [SerializeField]
    private Button _skipButton;

    private Action _callBackSkip;

    private MovieTexture _movieTexture;

    /// <summary>
    /// Loads a MovieTexture from Resources/Video; a missing asset makes the cast null and Play
    /// throws.
    /// </summary>
    public void StartVideo(string path, Action callback = null, bool skipAvailable = false)
    {
        if(UIController.Instance)
        {
            UIController.Instance.ScreenFader.FadeOut();
        }
        _rawImage.gameObject.SetActive(true);
        _rawImage.texture = Resources.Load("Video/" + path) as MovieTexture;
        _movieTexture = _rawImage.texture as MovieTexture;
        _movieTexture.Play();
        _skipButton.gameObject.SetActive(skipAvailable);
        _skipButton.interactable = skipAvailable;
        // Stored so a manual skip and the natural end both call the same callback.
        _callBackSkip = callback;
        StartCoroutine(FindEnd(callback));
    }

    protected IEnumerator StartStream(string url, Action callback)
    {
        WWW videoStreamer = new WWW(url);
        _movieTexture = videoStreamer.movie;
        // Stored as in StartVideo, so a manual skip and the natural end call this callback.
        _callBackSkip = callback;
        // wait until it is readey to play
        while (!videoStreamer.movie.isReadyToPlay)
        {
            yield return 0;
        }

        _rawImage.texture = _movieTexture;
        _movieTexture.Play();
        StartCoroutine(FindEnd(callback));
    }

    private IEnumerator FindEnd(Action callback)
    {
        // Polls each frame; when playback stops, the same path as the skip button runs.
        while (_movieTexture.isPlaying)
        {
            yield return 0;
        }
        SkipButton();
    }

    /// <summary>
    /// Runs from the button and from FindEnd; it stops FindEnd and the movie, so after a manual skip
    /// the callback does not run a second time.
    /// </summary>
    public void SkipButton()
    {
        StopAllCoroutines();
        _movieTexture.Stop();
        _skipButton.gameObject.SetActive(false);
        if (UIController.Instance)
        {
            UIController.Instance.ScreenFader.FadeIn(() =>
            {
                UIController.Instance.ScreenFader.FadeOut();
                _rawImage.gameObject.SetActive(false);
                // The texture references are cleared before UnloadUnusedAssets so the movie can be
                // released.
                _rawImage.texture = null;
                _movieTexture = null;
                Resources.UnloadUnusedAssets();
                if (_callBackSkip != null)
                {
                    _callBackSkip();
                }
            });
        }
        else
        {
            if (_callBackSkip != null)
            {
                _callBackSkip();
            }
        }
    }
}
