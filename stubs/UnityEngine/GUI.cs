// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle, Event, EventType): drawing does
// nothing and styles are blank; the current event, which the host sets before it sends OnGUI, is a left
// mouse press at the mouse position (in GUI coordinates, y down from the top) in a frame with one, else a
// layout event.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public class GUISkin : ScriptableObject
	{
		private readonly Dictionary<string, GUIStyle> _styles = new Dictionary<string, GUIStyle>();

		/// <summary>A blank style, the same one each time for a name.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!_styles.TryGetValue(styleName, out style))
			{
				style = new GUIStyle();
				_styles[styleName] = style;
			}
			return style;
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		Layout = 8
	}

	public class Event
	{
		public static Event current { get; internal set; }

		public EventType type { get; internal set; }
		public Vector2 mousePosition { get; internal set; }
		public int button { get; internal set; }
	}
}
