namespace Actions
{
	/// <summary>
	/// Runs its actions one after another on the same target.
	/// </summary>
	public class Sequence : Action
	{
		private Action[] _actions;
		private int _current;

		public static Action Create(params Action[] actions)
		{
			return new Sequence { _actions = actions };
		}

		public override bool IsDone
		{
			get { return _current >= _actions.Length; }
		}

		public override void StartWithTarget(UnityEngine.GameObject target)
		{
			base.StartWithTarget(target);
			_current = 0;
			// Needs at least one action; an empty array throws here.
			_actions[0].StartWithTarget(target);
		}

		public override void Step(float deltaTime)
		{
			_actions[_current].Step(deltaTime);
			// The next action starts as soon as the previous one ends, but gets no time until the
			// next Step.
			if (_actions[_current].IsDone && ++_current < _actions.Length)
			{
				_actions[_current].StartWithTarget(Target);
			}
		}
	}
}
