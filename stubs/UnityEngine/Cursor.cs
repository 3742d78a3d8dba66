// Stand-in for Unity's Cursor and CursorMode: SetCursor only keeps the texture, hot spot and mode
// (readable through CurrentTexture, CurrentHotspot, CurrentMode); cleared on a host reset.
namespace UnityEngine
{
	public enum CursorMode
	{
		Auto,
		ForceSoftware
	}

	public static class Cursor
	{
		static Cursor()
		{
			Host.Resetting += () => SetCursor(null, Vector2.zero, CursorMode.Auto);
		}

		public static Texture2D CurrentTexture { get; private set; }
		public static Vector2 CurrentHotspot { get; private set; }
		public static CursorMode CurrentMode { get; private set; }

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			CurrentTexture = texture;
			CurrentHotspot = hotspot;
			CurrentMode = cursorMode;
		}
	}
}
