// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events): a list of listeners called
// in order by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		private readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in _listeners.ToArray())
				listener();
		}
	}
}
