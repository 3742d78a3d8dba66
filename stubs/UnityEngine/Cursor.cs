// Stand-in for Unity's Cursor and CursorMode: SetCursor only keeps the texture (readable through
// CurrentTexture); cleared on a host reset.
namespace UnityEngine
{
	public enum CursorMode
	{
		ForceSoftware = 1
	}

	public static class Cursor
	{
		static Cursor()
		{
			Host.Resetting += () => CurrentTexture = null;
		}

		public static Texture2D CurrentTexture { get; private set; }

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			CurrentTexture = texture;
		}
	}
}
