// Stands in for Unity's engine API: the immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIUtility).
// Nothing is drawn and no button is ever clicked; the clipboard is kept in memory.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			fontSize = other.fontSize;
		}
		public int fontSize { get; set; }
	}

	public class GUISkin : Object
	{
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = string.Empty;
	}
}
