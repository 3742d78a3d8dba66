// Stand-in for Unity's AudioSource: it makes no sound, but keeps its settings and plays its clip
// in Time.time: isPlaying from Play until clip.length seconds have passed (for ever when looping).
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool _playing;
		private float _startTime;

		public AudioSource()
		{
			volume = 1f;
		}

		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public bool loop { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.time - _startTime < clip.length); }
		}

		/// <summary>Seconds into the clip while playing (wrapping when looping), else 0.</summary>
		public float time
		{
			get
			{
				if (!isPlaying)
					return 0f;
				float elapsed = Time.time - _startTime;
				return loop && clip.length > 0f ? elapsed % clip.length : elapsed;
			}
		}

		/// <summary>Starts the clip from its beginning.</summary>
		public void Play()
		{
			_playing = true;
			_startTime = Time.time;
		}
	}
}
