/*
 * Plays one ambient clip on the shared audio object, routed to the mixer's Ambient group, either
 * as a continuous loop or as repeated plays. AudioManager adds this component and calls one of the
 * two setup methods. Each setup method creates an AudioSource on the manager's object and
 * registers this component in the manager's ambient list. The timed forms start the cyclic
 * coroutine after the start delay. DeleteAmbientAudioSource stops the cycle and fades out over one
 * second, and only then unregisters and destroys both the source and this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class AmbientAudioSource : MonoBehaviourEx
{
    [HideInInspector]
	public string _audioName;
    [HideInInspector]
	public AudioSource _audioSource;
    private float _repeatAfter;
    private float _repeatMin;
    private float _repeatMax;
    [HideInInspector]
	public float _fadeTime;
    private float _volume;
    private Coroutine _timerCyclic;

	/// <summary>
	/// Fixed-interval form. The volume starts at 0 so that the first play fades in from silence. A
	/// repeatAfter within 0.01 of zero gives a looped clip that fades in and never stops by itself.
	/// </summary>
	internal void AddAmbientAudioSource(string audioName, float repeatAfter, float fadeTime, float startDelay, float volume)
	{
		_audioSource = AudioManager.Instance.gameObject.AddComponent<AudioSource>();
		AudioManager.Instance.ambientAudioSources.Add(this);
		
		_audioName = audioName;
        _audioSource.volume = 0f;
        _audioSource.clip = Resources.Load(audioName) as AudioClip; 
        _audioSource.outputAudioMixerGroup = AudioManager.Instance.audioMixer.FindMatchingGroups("Ambient")[0];
        _repeatAfter = repeatAfter;
        _fadeTime = fadeTime;
        _volume = volume;
        if (Mathf.Abs(repeatAfter) < 0.01f)
        {
            _audioSource.DOFade(_volume, _fadeTime);
            _audioSource.loop = true;
            _audioSource.Play();
        }
        else
        {
            AddTimer(startDelay, () =>
            {
                _timerCyclic = StartCoroutine(TimerCyclic());
            });
        }
	}
	
	/// <summary>
	/// Random-interval form. _repeatAfter keeps its default of 0 here, which makes TimerCyclic draw
	/// each wait between repeatMin and repeatMax.
	/// </summary>
	internal void AddAmbientAudioSource(string audioName, float repeatMin, float repeatMax, float fadeTime, float startDelay, float volume)
	{
		_audioSource = AudioManager.Instance.gameObject.AddComponent<AudioSource>();		
		AudioManager.Instance.ambientAudioSources.Add(this);
		
		_audioName = audioName;
        _audioSource.volume = 0f;
		_audioSource.clip = Resources.Load(audioName, typeof( AudioClip )) as AudioClip;
        _audioSource.outputAudioMixerGroup = AudioManager.Instance.audioMixer.FindMatchingGroups("Ambient")[0];
        _repeatMin = repeatMin;
        _repeatMax = repeatMax;
        _fadeTime = fadeTime;
        _volume = volume;
        AddTimer(startDelay, () =>
                                   {
                                       _timerCyclic = StartCoroutine(TimerCyclic());
                                   });
	}
	
	internal void DeleteAmbientAudioSource()
	{
        if (_timerCyclic != null)
        {
        StopCoroutine(_timerCyclic);
        }
        _audioSource.loop = false;
        _audioSource.DOFade(0f, 1f).OnComplete(() =>
        {
            AudioManager.Instance.ambientAudioSources.Remove(this);
            Destroy(_audioSource);
            Destroy(this);
        });
	}

    IEnumerator TimerCyclic()
    {
        while (true)
        {
            // Clips shorter than two fade times get no fades and play at full volume. Example:
            // with a 2 s fade, a 10 s clip fades in over 0–2 s and starts fading out at 8 s, while
            // a 3 s clip just plays.
            if (_fadeTime*2f > _audioSource.clip.length)
            {
                _audioSource.volume = _volume;
                _audioSource.Play();
            }
            else
                {
                AddTimer(_audioSource.clip.length - _fadeTime, () =>
                                                                         { 
                                                                       _audioSource.DOFade(0f,_fadeTime);
                                                                    });
                _audioSource.Play();
                _audioSource.DOFade(_volume, _fadeTime);
            }
            if (_repeatAfter != 0f)
            {
                // The wait is counted from the start of this play, so a repeat interval shorter
                // than the clip restarts it before it ends.
                yield return new WaitForSeconds(_repeatAfter);
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(_repeatMin, _repeatMax));
            }
        }
    }
}
