// Stand-in for Unity's immediate-mode GUI (not Unity): nothing is drawn; it keeps what the last
// OnGUI pass drew, on screen after GUI.matrix, and one click that the host places.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>One thing drawn: its kind, its text or texture name and its screen rectangle.</summary>
		public class Drawn
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() { return kind + " \"" + text + "\" " + rect; }
		}

		/// <summary>What the last OnGUI pass drew.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		static readonly List<Drawn> drawing = new List<Drawn>();

		/// <summary>A click at a screen point, top left at (0, 0): the first Button that holds it
		/// takes it; it lasts one OnGUI pass.</summary>
		public static Vector2? click;

		internal static void BeginPass() { drawing.Clear(); }

		internal static void EndPass()
		{
			drawn.Clear();
			drawn.AddRange(drawing);
			click = null;
		}

		internal static Rect Draw(string kind, string what, Rect r)
		{
			var a = matrix.MultiplyPoint(new Vector3(r.xMin, r.yMin));
			var b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax));
			var s = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			drawing.Add(new Drawn { kind = kind, text = what, rect = s });
			return s;
		}

		internal static bool Hit(Rect screen) { return click.HasValue && screen.Contains(click.Value); }

		static bool Press(string what, Rect r)
		{
			if (!Hit(Draw("Button", what, r))) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Press(content.text, r); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Press(text, r); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Press(image.name, r); }
		public static void Label(Rect r, string text, GUIStyle style) { Draw("Label", text, r); }
		public static void DrawTexture(Rect r, Texture image) { Draw("Texture", image.name, r); }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.matrix = Matrix4x4.Translate(pivot) * Matrix4x4.Scale(new Vector3(scale.x, scale.y, 1)) * Matrix4x4.Translate((Vector3)pivot * -1) * GUI.matrix;
		}
	}

	public class GUIContent
	{
		public string text = "";
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public TextClipping clipping;
		public GUIStyleState normal = new GUIStyleState();
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum TextClipping { Clip, Overflow }
}
