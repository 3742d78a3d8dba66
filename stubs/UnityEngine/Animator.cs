// Stand-in for Unity's Animator and Animation: they play nothing and only remember what was asked
// (the state or clip last played, the bool parameters).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

		/// <summary>The state last passed to Play; null after Stop.</summary>
		public string CurrentState { get; private set; }

		public void Play(string stateName)
		{
			CurrentState = stateName;
		}

		public void Stop()
		{
			CurrentState = null;
		}

		public void SetBool(string name, bool value)
		{
			_bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return _bools.TryGetValue(name, out value) && value;
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip last passed to Play.</summary>
		public string LastPlayed { get; private set; }

		public bool Play(string animation)
		{
			LastPlayed = animation;
			return true;
		}
	}
}
