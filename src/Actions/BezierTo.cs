using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Flies the target on a curve from where it starts to a Transform, followed while it moves,
	/// then calls callback with this action. The curve is a quadratic Bezier bowed sideways by a
	/// quarter of the distance; the target keeps its own z (the hint marker sits at z 1000).
	/// </summary>
	public class BezierTo : Action
	{
		private Transform _to;
		private System.Action<Action> _callback;
		private Vector3 _from;

		public static Action Create(float duration, Transform to, System.Action<Action> callback)
		{
			return new BezierTo { Duration = duration, _to = to, _callback = callback };
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			_from = target.transform.position;
		}

		protected override void Update(float part)
		{
			float t = Duration > 0 ? Elapsed / Duration : 1f;
			Vector3 to = _to.position;
			float controlX = (_from.x + to.x) / 2 - (to.y - _from.y) / 4;
			float controlY = (_from.y + to.y) / 2 + (to.x - _from.x) / 4;
			float a = (1 - t) * (1 - t), b = 2 * (1 - t) * t, c = t * t;
			Target.transform.position = new Vector3(a * _from.x + b * controlX + c * to.x, a * _from.y + b * controlY + c * to.y, Target.transform.position.z);
			if (IsDone && _callback != null)
			{
				_callback(this);
			}
		}
	}
}
