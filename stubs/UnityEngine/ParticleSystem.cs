// Stand-in for Unity's ParticleSystem: it emits nothing and keeps its playing and emission flags.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public ParticleSystem()
		{
			enableEmission = true;
		}

		public bool isPlaying { get; private set; }
		public bool enableEmission { get; set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Emit(int count)
		{
		}
	}
}
