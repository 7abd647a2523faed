// Stand-in for Unity's GUILayout, GUILayoutOption and GUILayoutUtility: no layout; controls add transcript lines.
namespace UnityEngine {
	public sealed class GUILayoutOption {
	}

	public static class GUILayoutUtility {
		// No layout engine, so there is no measured rect: always an empty one.
		public static Rect GetLastRect() { return new Rect(); }
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {}
		public static void BeginArea(Rect screenRect, GUIStyle style) {}
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) {}
		public static void EndArea() {}
		public static void BeginHorizontal(params GUILayoutOption[] options) {}
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) {}
		public static void EndHorizontal() {}
		public static void BeginVertical(params GUILayoutOption[] options) {}
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) {}
		public static void EndVertical() {}
		/// <summary>
		/// Returns the position it was given, since nothing scrolls here; Unity returns the
		/// position after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() {}
		public static void FlexibleSpace() {}
		public static void Space(float pixels) {}

		/// <summary>
		/// These options drop their argument, so sizes set through them never take effect.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { HostInput.Text(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { HostInput.Text(text); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { HostInput.Text(content.text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { HostInput.Image(image); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { HostInput.Image(image); }
		public static void Box(string text, params GUILayoutOption[] options) { HostInput.Text(text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, GUI.skin.button, options); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return Button(content.text, style, options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) {
			return HostInput.Button(HostInput.Caption(text, null, style), null);
		}
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return HostInput.Toggle(value, text, null); }
		public static string TextField(string text, params GUILayoutOption[] options) { return HostInput.TextInput(text); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return HostInput.TextInput(text); }
		/// <summary>
		/// xCount and style are ignored; the choice comes only from HostInput.Choose.
		/// </summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) {
			return HostInput.Choose(selected, texts);
		}
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return HostInput.Choose(selected, texts); }
	}
}
