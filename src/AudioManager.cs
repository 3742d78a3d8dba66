/*
 * Keeps one persistent audio object that plays a music playlist and owns the ambient and one-shot
 * sound components, whose AudioSources are all added to this object. The first instance becomes
 * Instance, survives scene loads, starts the playlist and applies the profile's mixer volumes. A
 * later instance from a new scene hands its playlist and fade time to the first one, fades out the
 * ambients and destroys itself. Update advances the playlist: it fades a track out near its end,
 * and once the source has stopped, PlayMusic loads the next track. _enableToChange blocks both
 * steps while a fade-out is running.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviourEx
{
	public static AudioManager Instance { get; private set; }
    AudioSource _musicAudioSource;
	[SerializeField]
	List<string> _playlist;
	int _currentMusicNum;

    [HideInInspector] public List<AmbientAudioSource> ambientAudioSources;
    public List<SoundAudioSource> soundAudioSources;
    public AudioMixer audioMixer;

    [SerializeField]
	bool _forceMusicChange;
	/// <summary>
	/// False while a fade-out started by Update is running, so neither Update branch fires until
	/// that fade completes.
	/// </summary>
	bool _enableToChange;
    [SerializeField]
	float _musicChangeFadeTime;
	
	string _currentMusic;

	public void CreateRepeatableAudioSource(string audioName, float repeatAfter = 0f, float fadeTime = 0f, float startDelay = 0f, float volume = 1f)
	{
		var repSoundAmbientComponent = gameObject.AddComponent<AmbientAudioSource>();
		
        repSoundAmbientComponent.AddAmbientAudioSource(audioName, repeatAfter, fadeTime, startDelay, volume);
	}
	
	public void CreateRepeatableAudioSource(string audioName, float repeatMin, float repeatMax, float fadeTime, float startDelay, float volume)
	{
		var repSoundAmbientComponent = gameObject.AddComponent<AmbientAudioSource>();
		
        repSoundAmbientComponent.AddAmbientAudioSource(audioName, repeatMin, repeatMax, fadeTime, startDelay, volume);
	}
	
	/// <summary>
	/// Deletes only the first ambient source with that name. The loop ends at once through break,
	/// so removing the entry inside the foreach does not disturb the enumeration.
	/// </summary>
	public void DeleteAmbientAudioSource (string name)
	{
        foreach (var source in Instance.ambientAudioSources)
		{
			if (source._audioName == name)
			{
                source.DeleteAmbientAudioSource();
                Instance.ambientAudioSources.Remove(source);
                source._audioSource.loop = false;
                break;
			}
		}
	}		
		
    /// <summary>
    /// Skips creation when any AudioSource on this object holds a clip whose name occurs in
    /// audioName, for example a resource path ending in that name. The music and ambient sources
    /// live here too, so their clips can also block a match.
    /// </summary>
    public void CreateSoundAudioSource(string audioName, float volume = 1f, bool dialog = false)
	{
	    bool toCreateSoundAudioSource = true;
        foreach (var src in gameObject.GetComponents<AudioSource>())
        {
            if (src.clip != null)
            if (audioName.Contains(src.clip.name))
            {
                toCreateSoundAudioSource = false;
            }
        }
        if (toCreateSoundAudioSource)
        {
            var repSoundAmbientComponent = gameObject.AddComponent<SoundAudioSource>();
            repSoundAmbientComponent.AddSoundAudioSource(audioName, volume, dialog);
        }
	}

	/// <summary>
	/// Form used by the zoom-tool scripts, which always pass 0 for the delay and the fade times.
	/// SoundAudioSource has no delay or fades, so they are not applied.
	/// </summary>
	public void CreateSoundAudioSource(string audioName, float volume, bool dialog, float delay, float fadeIn, float fadeOut)
	{
		CreateSoundAudioSource(audioName, volume, dialog);
	}
	
	public void DeleteSoundAudioSource (string name)
	{
        foreach (var source in Instance.soundAudioSources)
		{
			if (source._audioName == name)
			{
                // The removal runs in the tween callback after one second, when the loop has
                // already ended through break.
                source._audioSource.DOFade(0f, 1f).OnComplete(() =>
                    {
                    source.DeleteSoundAudioSource();
                    Instance.soundAudioSources.Remove(source);
                    Destroy(source._audioSource);
                    Destroy(source);
				});
				break;
			}
		}
	}
	
	/// <summary>
	/// Loads and starts the track at the current index with a fade-in, then moves the index on and
	/// wraps to 0 after the last track. With three tracks, index 2 plays the third track and sets
	/// the index back to 0.
	/// </summary>
	void PlayMusic()
	{
		Instance._musicAudioSource.volume = 0f;
		Instance._musicAudioSource.clip = Resources.Load(_playlist[Instance._currentMusicNum]) as AudioClip;
        Instance._currentMusic = _playlist[Instance._currentMusicNum];
        Instance._musicAudioSource.Play();
        Instance._musicAudioSource.DOFade(1f, _musicChangeFadeTime);
		_enableToChange = true;
		if (Instance._currentMusicNum == _playlist.Count - 1)
		{
			Instance._currentMusicNum = 0;
		}
		else
		{
			Instance._currentMusicNum++;
		}
	}	
	
	/// <summary>
	/// Fades the current track out first, and only on completion starts the track at the current
	/// index the same way PlayMusic does.
	/// </summary>
	void ForcePlayMusic()
	{
		Instance._musicAudioSource.DOFade(0f, _musicChangeFadeTime).OnComplete(() =>
			                                                                { 
            _enableToChange = true;
            Instance._musicAudioSource.clip = Resources.Load(_playlist[Instance._currentMusicNum]) as AudioClip;
            Instance._currentMusic = _playlist[Instance._currentMusicNum];
            Instance._musicAudioSource.Play();
            Instance._musicAudioSource.DOFade(1f, _musicChangeFadeTime);
			if (Instance._currentMusicNum == _playlist.Count - 1)
			{
				Instance._currentMusicNum = 0;
			}
			else
			{
				Instance._currentMusicNum++;
			}
		});
	}
	
    private void Update()
    {
        if (Instance != null && !Instance._musicAudioSource.isPlaying && _enableToChange && _playlist.Count > 0)
        {
            PlayMusic();
            return;
        }
        // Starts the fade-out once the remaining play time is at most the fade time. For example,
        // a 120 s track with a 3 s fade starts fading at 117 s, so it reaches silence as it ends.
        if (Instance != null && Instance._musicAudioSource.isPlaying && Instance._musicAudioSource.time >= Instance._musicAudioSource.clip.length - _musicChangeFadeTime && _enableToChange && _playlist.Count > 0)
        {
            _enableToChange = false;
            Instance._musicAudioSource.DOFade(0f, _musicChangeFadeTime).OnComplete(() =>
            {
                _enableToChange = true;
            });
        }
    }
	
	void Start()
	{
		if (!Instance)
		{
		    Instance = this;
		    DontDestroyOnLoad(this);
			Instance._musicAudioSource = Instance.gameObject.AddComponent<AudioSource>();
			Instance._musicAudioSource.outputAudioMixerGroup = Instance.audioMixer.FindMatchingGroups("Music")[0];
			Instance._currentMusicNum = 0;
			if (_playlist.Count > 0)
			{
				Instance.PlayMusic();
			}
			var profile = ProfileManager.Instance.CurrentProfile;
            if (profile != null)
            {
                audioMixer.SetFloat("AmbientVolume", profile.ambients_volume);
                audioMixer.SetFloat("EffectsVolume", profile.effects_volume);
                audioMixer.SetFloat("MusicVolume", profile.music_volume);
                audioMixer.SetFloat("VoiceVolume", profile.voice_volume);
                // Profile values below -39 are replaced by -80 dB, the mixer's lowest level, so
                // such settings silence the group entirely.
                if (ProfileManager.Instance.CurrentProfile.music_volume < -39f)
                {
                    audioMixer.SetFloat("MusicVolume", -80f);
                }
                if (ProfileManager.Instance.CurrentProfile.effects_volume < -39f)
                {
                    audioMixer.SetFloat("EffectsVolume", -80f);
                }
                if (ProfileManager.Instance.CurrentProfile.voice_volume < -39f)
                {
                    audioMixer.SetFloat("VoiceVolume", -80f);
                }
                if (ProfileManager.Instance.CurrentProfile.ambients_volume < -39f)
                {
                    audioMixer.SetFloat("AmbientVolume", -80f);
                }
            }
		}
		else
		{
			// Destroy takes effect at the end of the frame, so the rest of this branch still runs
			// and hands this scene's settings to the surviving instance.
			Destroy(gameObject);
			Instance._musicChangeFadeTime = _musicChangeFadeTime;
			Instance._currentMusicNum = 0;
			Instance._playlist = _playlist;
			foreach (var source in Instance.ambientAudioSources)
			{
				// Each ambient fades out over one second and removes itself from the list only in
				// its tween callback, so the list is not changed during this loop.
				source.DeleteAmbientAudioSource();
			}	
			// If the current track is in the new playlist, it keeps playing without a change. Else
			// the track changes at once when forced, or the new playlist starts when it ends.
			if (_playlist.Any(i => Instance._currentMusic == i))
			{
				return;
			}
			if (_forceMusicChange)
			{
		    	Instance.ForcePlayMusic();
			}	
		}
	}
}
