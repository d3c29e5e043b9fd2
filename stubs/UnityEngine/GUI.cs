// Stand-in for UnityEngine's immediate-mode GUI (not the real engine): records each item with its screen rectangle; taps press buttons.
using System.Collections.Generic;
using Headless;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public string name = "";
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static bool enabled = true;
		public static GUISkin skin = new GUISkin();
		static bool taken;

		/// <summary>Before each OnGUI pass: matrix, color and enabled reset, a new record.</summary>
		internal static void Begin()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
			taken = false;
			Engine.Gui = new List<GuiItem>();
		}

		static GuiItem Add(string kind, string text, Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0));
			var s = new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
			var item = new GuiItem { Kind = kind, Text = text ?? "", Rect = s, Enabled = enabled };
			Engine.Gui.Add(item);
			return item;
		}

		/// <summary>True when this frame's tap lies in its screen rectangle, GUI.enabled is on and no earlier button took the tap.
		/// A button drawn by its style alone (no text) is recorded under the style's name.</summary>
		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			var item = Add("button", string.IsNullOrEmpty(text) && style != null ? style.name : text, position);
			if (taken || !enabled || Input.tap is not Vector2 p || !item.Rect.Contains(p))
				return false;
			return taken = true;
		}
		public static void Label(Rect position, string text, GUIStyle style = null) => Add("label", text, position);
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
				Add("texture", image.name, position);
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
		public static void FocusWindow(int windowID) { }
	}
}
