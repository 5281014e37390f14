// Stand-in for Unity's immediate-mode GUI: the controls place themselves in GUI coordinates
// (top left), buttons take the pointer, fields take what the host types (\b deletes), and what
// they show is printed when it changes from the last frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static bool enabled = true;
		static Vector2 offset;
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static string nextName, focusName, focusKey, pressed;
		static List<string> shown = new List<string>(), before = new List<string>();

		internal static void Frame(List<MonoBehaviour> scripts)
		{
			shown = new List<string>();
			foreach (MonoBehaviour b in scripts)
				if (b.enabled && b.go.live && !b.destroyed)
				{
					enabled = true;
					offset = Vector2.zero;
					offsets.Clear();
					Engine.Call(b, "OnGUI", null);
				}
			foreach (string line in shown.Where(s => !before.Contains(s)))
				Engine.Print(line);
			before = shown;
			// In a frame where the pointer went down, the tap moves the focus and the text waits.
			if (!Input.wentDown)
				Input.typed = "";
			if (Input.wentUp)
				pressed = null;
		}

		static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		static string Place(Rect r)
		{
			return (r.x + offset.x) + "," + (r.y + offset.y) + "," + r.width + "," + r.height;
		}

		static bool Inside(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height).Contains(Pointer); }

		static void Show(string kind, string text) { shown.Add("GUI " + kind + ": " + (text ?? "").Replace("\n", " | ")); }

		public static bool Button(Rect position, string text)
		{
			Show("Button", text);
			string key = Place(position) + text;
			if (!enabled)
				return false;
			if (Input.wentDown && Inside(position))
				pressed = key;
			return Input.wentUp && pressed == key && Inside(position);
		}

		public static void Label(Rect position, string text) { Show("Label", text); }
		public static void Box(Rect position, string text) { Show("Box", text); }
		public static string TextField(Rect position, string text) { return TextArea(position, text, -1, null); }

		/// <summary>
		/// The style argument is ignored, so every field draws alike, unlike Unity, which draws the
		/// field with that GUIStyle.
		/// </summary>
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			string key = Place(position), name = nextName;
			nextName = null;
			if (enabled && Input.wentDown && Inside(position))
			{
				focusKey = key;
				focusName = null;
			}
			if ((name != null && name == focusName || key == focusKey) && Input.typed.Length > 0 && !Input.wentDown)
			{
				foreach (char c in Input.typed)
					text = c != '\b' ? text + c : text.Substring(0, System.Math.Max(0, text.Length - 1));
				if (maxLength >= 0 && text.Length > maxLength)
					text = text.Substring(0, maxLength);
			}
			Show("Field", text);
			return text;
		}

		public static void SetNextControlName(string name) { nextName = name; }

		public static void FocusControl(string name)
		{
			focusName = name;
			focusKey = null;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Show("Window", text);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			return clientRect;
		}

		public static void BeginGroup(Rect position)
		{
			offsets.Push(offset);
			offset = offset + new Vector2(position.x, position.y);
		}

		public static void EndGroup() { offset = offsets.Pop(); }

		/// <summary>
		/// Only shifts later controls by the scroll position. The size of position and viewRect are
		/// ignored, nothing is clipped and the returned position never changes, whereas Unity clips
		/// to position and returns the position the user scrolls to.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, 0, 0));
			return scrollPosition;
		}

		public static void EndScrollView() { EndGroup(); }
	}
}
