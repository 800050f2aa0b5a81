// Stand-in for the Unity engine: the immediate-mode GUI and the GUIText and GUITexture elements. A tap is
// one click: the first Button (or HorizontalSlider) whose rect on screen holds it takes it; windows lie on
// top, so inside a window shown last frame only the window's own controls can take it. Everything drawn in
// a frame is recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static readonly List<string> items = new List<string>();
		internal static List<Rect> windows = new List<Rect>(), lastWindows = new List<Rect>();
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static Vector2 offset;
		static int inWindow;

		static Rect ToScreen(Rect r)
		{
			Vector3 p = matrix.MultiplyPoint(new Vector3(r.x + offset.x, r.y + offset.y, 0));
			return new Rect(p.x, p.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
		}

		static Rect Record(string kind, Rect r, string what)
		{
			Rect s = ToScreen(r);
			items.Add(kind + " " + s + " " + what + (color.a < 1 ? " alpha " + color.a.ToString("0.##") : ""));
			return s;
		}

		static bool Click(Rect s)
		{
			if (!Engine.tap.HasValue || Engine.clicked) return false;
			Vector2 t = Engine.tap.Value;
			Vector2 p = new Vector2(t.x, Screen.height - t.y);
			if (!s.Contains(p) || inWindow == 0 && lastWindows.Exists(w => w.Contains(p))) return false;
			Engine.clicked = true;
			return true;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Click(Record("button", position, text != "" ? text : style != null ? style.name : ""));
		}

		public static void Label(Rect position, string text) { Record("label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image ? image.name : "null"); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect s = Record("slider", position, value.ToString("0.##"));
			if (!Click(s)) return value;
			return leftValue + (Engine.tap.Value.x - s.x) / s.width * (rightValue - leftValue);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			windows.Add(Record("window", clientRect, style != null ? style.name : text));
			Vector2 outer = offset;
			offset = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
			inWindow++;
			func(id);
			inWindow--;
			offset = outer;
			return clientRect;
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// Bottom-left origin: centred on the viewport position, sized by localScale times the screen.
		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position, s = transform.localScale;
				float w = s.x * Screen.width, h = s.y * Screen.height;
				return new Rect(p.x * Screen.width - w / 2, p.y * Screen.height - h / 2, w, h);
			}
		}

		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Material material = new Material();
		internal override Component Copy() { GUIText t = (GUIText)base.Copy(); t.material = new Material(); return t; }
	}
}
