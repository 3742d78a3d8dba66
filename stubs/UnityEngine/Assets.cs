// Stand-in for Unity's asset types Texture, Texture2D, Sprite, TextAsset, AudioClip and
// MovieTexture: they keep their data (text, clip length; textures are 0x0) and hold no pixels or
// sound.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; }
		public int height { get; }
	}

	public class Texture2D : Texture
	{
		/// <summary>Every pixel is opaque white.</summary>
		public Color GetPixel(int x, int y)
		{
			return Color.white;
		}
	}

	public class Sprite : Object
	{
		private Texture2D _texture;

		/// <summary>A blank sprite gets a blank texture on first use.</summary>
		public Texture2D texture
		{
			get
			{
				if (_texture == null)
					_texture = new Texture2D();
				return _texture;
			}
		}

		/// <summary>The whole texture.</summary>
		public Rect textureRect
		{
			get { return new Rect(0f, 0f, texture.width, texture.height); }
		}

		/// <summary>Left, bottom, right, top borders of a sliced sprite.</summary>
		public Vector4 border { get; }
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
		public AudioClip()
		{
			length = 1f;
		}

		/// <summary>Seconds.</summary>
		public float length { get; private set; }

		/// <summary>A silent clip of the given length, for the host's resources.</summary>
		public static AudioClip CreateBlank(string name, float length)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = length;
			return clip;
		}
	}

	/// <summary>
	/// A film of duration seconds: playing from Play until that much Time.time has passed or Stop.
	/// </summary>
	public class MovieTexture : Texture
	{
		private bool _playing;
		private float _startTime;

		public MovieTexture()
		{
			duration = 1f;
		}

		public float duration { get; set; }

		public bool isReadyToPlay { get { return true; } }

		public bool isPlaying
		{
			get { return _playing && Time.time - _startTime < duration; }
		}

		public void Play()
		{
			if (!isPlaying)
				_startTime = Time.time;
			_playing = true;
		}

		public void Stop()
		{
			_playing = false;
		}
	}
}
