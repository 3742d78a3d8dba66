// Stand-in for Unity's Screen: a 1920x1080 screen whose size and full-screen flag are only kept;
// back to that on a host reset.
namespace UnityEngine
{
	public static class Screen
	{
		static Screen()
		{
			Host.Resetting += Reset;
			Reset();
		}

		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		private static void Reset()
		{
			width = 1920;
			height = 1080;
			fullScreen = false;
		}
	}
}
