// Stand-in for Unity's UI graphics (UnityEngine.UI Graphic, Image, RawImage, Text): they keep
// colour, sprite, texture and text for the scripts to read back; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Graphic()
		{
			color = Color.white;
			raycastTarget = true;
		}

		public Color color { get; set; }
		public bool raycastTarget { get; set; }

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}
	}

	public class Image : Graphic
	{
		/// <summary>Unity's number for Sliced; a new Image's type is 0, Unity's Simple.</summary>
		public enum Type
		{
			Sliced = 1
		}

		public Sprite sprite { get; set; }
		public Type type { get; set; }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		private string _text = "";

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>No font here: ten units a character.</summary>
		public float preferredWidth
		{
			get { return _text == null ? 0f : _text.Length * 10f; }
		}
	}
}
