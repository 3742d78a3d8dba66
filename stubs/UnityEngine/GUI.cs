// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle, Event, EventType): drawing does
// nothing, styles are blank, and the current event is a blank layout event.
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
		private static readonly Event _current = new Event();

		private Event()
		{
			type = EventType.Layout;
		}

		/// <summary>Always a blank layout event: no clicks arrive this way.</summary>
		public static Event current { get { return _current; } }

		public EventType type { get; }
		public Vector2 mousePosition { get; }
		public int button { get; }
	}
}
