// Stand-in for the Unity engine: immediate-mode GUI and gizmos. Nothing is drawn: each frame keeps a list of what was.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public static class GUI
	{
		// One thing drawn: its kind, its rect on screen, its text, its texture or style background, its rotation in degrees.
		public class Drawn
		{
			public string kind, text, image;
			public Rect rect;
			public float rotation;
			public override string ToString() => $"{kind} {text} {image}";
		}

		public static readonly List<Drawn> drawn = new List<Drawn>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get; set; }
		public static Color contentColor { get; set; }

		internal static void Begin()
		{
			drawn.Clear();
			groups.Clear();
			offset = Vector2.zero;
			matrix = Matrix4x4.identity;
		}

		static Rect Add(string kind, Rect r, string text, string image)
		{
			r = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			drawn.Add(new Drawn { kind = kind, rect = r, text = text, image = image, rotation = MathF.Atan2(matrix.m.M12, matrix.m.M11) * Mathf.Rad2Deg });
			return r;
		}

		// True in a frame when button 0 is down inside the button.
		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			Rect r = Add("button", position, text, style?.normal.background?.name);
			return Input.GetKey(KeyCode.Mouse0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect position, string text, GUIStyle style = null) => Add("label", position, text, style?.normal.background?.name);
		public static void DrawTexture(Rect position, Texture image) => Add("texture", position, null, image?.name);

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() => offset = groups.Pop();
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			var p = new N.Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = new Matrix4x4 { m = GUI.matrix.m * N.Matrix4x4.CreateTranslation(-p) * N.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad) * N.Matrix4x4.CreateTranslation(p) };
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
	}

	public class GUISkin : Object { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public enum TextAnchor { MiddleCenter = 4, LowerCenter = 7 }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public static class Gizmos
	{
		// Spheres (from = to = centre) and lines (radius 0) drawn since the last frame's GUI.
		public static readonly List<(Vector3 from, Vector3 to, float radius)> drawn = new List<(Vector3, Vector3, float)>();
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) => drawn.Add((center, center, radius));
		public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add((from, to, 0));
	}
}
