using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Project base MonoBehaviour: timers (AddTimer) and Actions run on a GameObject (RunAction).
/// Both are stepped once a frame, in game time, by one hidden runner object that survives scene
/// loads, not by an Update here: the engine calls only the most derived Update, and subclasses
/// declare their own. A timer or action whose owner has been destroyed is dropped unfired; one
/// whose owner is merely inactive still runs, so a delayed step is not lost when its zoom closes.
/// </summary>
public class MonoBehaviourEx : MonoBehaviour {

	/// <summary>
	/// Calls callback once after time seconds, or every time seconds when repeat is set.
	/// </summary>
	public void AddTimer(float time, System.Action callback, bool repeat = false) {
		Runner.Get().Timers.Add(new Timer { Owner = this, Time = time, Left = time, Callback = callback, Repeat = repeat });
	}

	/// <summary>
	/// Starts action on target (this object when null) and returns it.
	/// </summary>
	public Actions.Action RunAction(Actions.Action action, GameObject target = null) {
		action.StartWithTarget(target == null ? gameObject : target);
		Runner.Get().Running.Add(new RunningAction { Owner = this, Action = action });
		return action;
	}

	class Timer {
		public MonoBehaviourEx Owner;
		public float Time;
		public float Left;
		public System.Action Callback;
		public bool Repeat;
	}

	class RunningAction {
		public MonoBehaviourEx Owner;
		public Actions.Action Action;
	}

	class Runner : MonoBehaviour {
		static Runner _instance;
		public readonly List<Timer> Timers = new List<Timer>();
		public readonly List<RunningAction> Running = new List<RunningAction>();

		public static Runner Get() {
			if (_instance == null) {
				GameObject runner = new GameObject("MonoBehaviourEx runner");
				DontDestroyOnLoad(runner);
				_instance = runner.AddComponent<Runner>();
			}
			return _instance;
		}

		void Update() {
			float deltaTime = UnityEngine.Time.deltaTime;
			// Copies, because callbacks add timers and actions while these run.
			foreach (Timer timer in Timers.ToArray()) {
				if (timer.Owner == null) {
					Timers.Remove(timer);
					continue;
				}
				timer.Left -= deltaTime;
				if (timer.Left > 0) continue;
				if (timer.Repeat) {
					timer.Left += timer.Time;
				} else {
					Timers.Remove(timer);
				}
				timer.Callback();
			}
			foreach (RunningAction running in Running.ToArray()) {
				if (running.Owner == null || running.Action.Target == null) {
					Running.Remove(running);
					continue;
				}
				running.Action.Step(deltaTime);
				if (running.Action.IsDone) Running.Remove(running);
			}
		}
	}
}
