// Stand-in for Unity's Camera: Camera.main exists on demand, and screen and world points are the
// same.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private static Camera _main;

		/// <summary>Made on first use, outside any scene, and again if destroyed.</summary>
		public static Camera main
		{
			get
			{
				if (_main == null)
					_main = Host.NewDetached("Main Camera").AddComponent<Camera>();
				return _main;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}
}
