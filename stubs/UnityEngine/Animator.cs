// Stand-in for Unity's Animator and Animation, and for the clips an animator plays (AnimationClip, AnimationEvent).
// The host gives an animator the clips of its controller (a state is named like its clip). A clip that Play starts,
// or the default state's when the animator comes alive, runs over the stand-in's time for its length while the
// animator is enabled and its object active (going off stops it, as Unity resets the state): at each key's time it
// shows or hides an object below the animated one, and at each event's time it calls that function on the scripts
// of the animated object, as Unity does; where none of them has it, the stand-in tries the object's parents (a
// film's object carries no script of its own). Bool parameters and Animation's clips are only remembered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<KeyValuePair<float, Action<Animator>>> keys = new List<KeyValuePair<float, Action<Animator>>>();

		public float length { get; set; }

		public void AddEvent(AnimationEvent evt)
		{
			keys.Add(new KeyValuePair<float, Action<Animator>>(evt.time, animator => Send(animator.transform, evt)));
		}

		/// <summary>Stand-in for a key on the active flag of the object at that path below the animated one.</summary>
		public void SetActiveKey(string relativePath, float time, bool active)
		{
			keys.Add(new KeyValuePair<float, Action<Animator>>(time, animator => animator.transform.Find(relativePath).gameObject.SetActive(active)));
		}

		private static void Send(Transform target, AnimationEvent evt)
		{
			for (; target != null; target = target.parent)
			{
				List<MonoBehaviour> receivers = target.GetComponents<MonoBehaviour>()
					.Where(script => Host.FindMethod(script.GetType(), evt.functionName, 0) != null).ToList();
				foreach (MonoBehaviour script in receivers)
					Host.Send(script, evt.functionName);
				if (receivers.Count > 0)
					return;
			}
		}
	}

	public class Animator : Behaviour
	{
		private static readonly List<Animator> _all = new List<Animator>();
		private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		private AnimationClip _clip;
		private float _time;
		private int _next;
		private bool _live;

		/// <summary>Stand-in: the clips of the animator's controller.</summary>
		public List<AnimationClip> clips = new List<AnimationClip>();

		/// <summary>Stand-in: the controller's default state, played when the animator comes alive.</summary>
		public string defaultState;

		static Animator()
		{
			Host.AfterUpdate += Advance;
			Host.Resetting += _all.Clear;
		}

		public Animator()
		{
			_all.Add(this);
		}

		/// <summary>The state last passed to Play; null after Stop.</summary>
		public string CurrentState { get; private set; }

		public void Play(string stateName)
		{
			CurrentState = stateName;
			AnimationClip clip = clips.FirstOrDefault(c => c.name == stateName);
			if (clip == null)
				return;
			_clip = clip;
			_time = 0;
			_next = 0;
		}

		public void Stop()
		{
			CurrentState = null;
			_clip = null;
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

		private static void Advance(float deltaTime)
		{
			foreach (Animator animator in _all.ToList())
			{
				if (animator.destroyed)
				{
					_all.Remove(animator);
					continue;
				}
				bool live = animator.enabled && animator.gameObject.activeInHierarchy && Host.InScene(animator.gameObject);
				if (!live)
					animator._clip = null;
				else if (!animator._live && animator.defaultState != null)
					animator.Play(animator.defaultState);
				animator._live = live;
				AnimationClip clip = animator._clip;
				if (clip == null)
					continue;
				animator._time += deltaTime;
				List<KeyValuePair<float, Action<Animator>>> keys = clip.keys.OrderBy(k => k.Key).ToList();
				while (animator._clip == clip && animator._next < keys.Count && keys[animator._next].Key <= animator._time)
					keys[animator._next++].Value(animator);
				if (animator._clip == clip && animator._time >= clip.length && animator._next >= keys.Count)
					animator._clip = null;
			}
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
