// Stand-in for Unity's AudioMixer and AudioMixerGroup (UnityEngine.Audio): the mixer keeps the
// exposed parameters set on it and hands out one group per path.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}

	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<string, AudioMixerGroup[]> _groups = new Dictionary<string, AudioMixerGroup[]>();

		public bool SetFloat(string name, float value)
		{
			_floats[name] = value;
			return true;
		}

		/// <summary>False, with value 0, for a parameter never set.</summary>
		public bool GetFloat(string name, out float value)
		{
			return _floats.TryGetValue(name, out value);
		}

		/// <summary>One group named after the path, the same one on every call.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			AudioMixerGroup[] groups;
			if (!_groups.TryGetValue(subPath, out groups))
			{
				AudioMixerGroup group = new AudioMixerGroup();
				group.name = subPath;
				groups = new[] { group };
				_groups[subPath] = groups;
			}
			return groups;
		}
	}
}
