/*
 * Plays a clip once on the shared audio object, routed to the Voice mixer group for dialog and to
 * Effects otherwise, then removes itself. AudioManager adds this component and calls
 * AddSoundAudioSource, which registers it in the manager's list and schedules
 * DeleteSoundAudioSource for when the clip ends.
 */
using UnityEngine;
using DG.Tweening;

public class SoundAudioSource : MonoBehaviourEx
{
    [HideInInspector]
	public string _audioName;
    [HideInInspector]
	public AudioSource _audioSource;
    [HideInInspector]
    float _volume;

	internal void AddSoundAudioSource(string audioName, float volume, bool dialog)
	{
		_audioSource = AudioManager.Instance.gameObject.AddComponent<AudioSource>();
		AudioManager.Instance.soundAudioSources.Add(this);
		_audioName = audioName;
        _volume = volume;
        _audioSource.volume = _volume;
        _audioSource.clip = Resources.Load(audioName) as AudioClip;
        if (dialog)
        {
            _audioSource.outputAudioMixerGroup = AudioManager.Instance.audioMixer.FindMatchingGroups("Voice")[0];
        }
        else
        {
            _audioSource.outputAudioMixerGroup = AudioManager.Instance.audioMixer.FindMatchingGroups("Effects")[0];
        }
		_audioSource.Play();
	    // The cleanup delay is the clip's length; a clip that failed to load is removed on the next frame.
	    AddTimer(_audioSource.clip != null ? _audioSource.clip.length : 0f, () =>
	        {
	            DeleteSoundAudioSource();
	        });
	}
	
	/// <summary>
	/// Also called by AudioManager's delete once its one-second fade-out completes.
	/// </summary>
	internal void DeleteSoundAudioSource()
	{
		Destroy(_audioSource);
		AudioManager.Instance.soundAudioSources.Remove(this);
        Destroy(this);
	}
}
