// Stand-in for the game engine (see README.md): the immediate-mode GUI draws nothing; it records
// each call of the frame as a line, and a button reports the click the start gave it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle GetStyle(string name) { return label; }
	}

	public static class GUI
	{
		static GUISkin skinInUse;
		public static Color backgroundColor;
		public static int depth;

		/// <summary>For the start: what the last frame drew, a line a call ("button Start", "label Parts: 1000", "texture logo").</summary>
		public static List<string> drawn = new List<string>();

		/// <summary>For the start: the caption or texture name to press in the next frame; the first such button drawn takes it and clears it.</summary>
		public static string click;

		public static GUISkin skin
		{
			get { return skinInUse ?? (skinInUse = new GUISkin()); }
			set { skinInUse = value; }
		}

		internal static void Begin() { drawn = new List<string>(); }

		static string Name(Texture t) { return t ? t.name : "(none)"; }

		public static bool Button(Rect position, string text)
		{
			drawn.Add("button " + text);
			if (click == null || click != text)
				return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image) { return Button(position, Name(image)); }
		public static void Label(Rect position, string text) { drawn.Add("label " + text); }
		public static void Label(Rect position, Texture image) { drawn.Add("label " + Name(image)); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + Name(image)); }
	}
}
