// Stand-in for Unity's GUI: nothing is drawn; each control adds a line to HostInput.Transcript.
namespace UnityEngine {
	public static class GUI {
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current;
		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		internal static string nextControlName, focusedControl;

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) {
			return HostInput.Button(HostInput.Caption(text, null, style), position);
		}
		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return HostInput.Button(HostInput.Caption(null, image, style), position);
		}
		public static bool Toggle(Rect position, bool value, string text) { return HostInput.Toggle(value, text, position); }
		public static void Label(Rect position, string text) { HostInput.Text(text); }
		/// <summary>
		/// The style is ignored here; Unity lays out and draws the text with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { HostInput.Text(text); }
		public static void Label(Rect position, Texture image) { HostInput.Image(image); }
		public static void Box(Rect position, string text) { HostInput.Text(text); }
		public static void SetNextControlName(string name) { nextControlName = name; }
		public static void FocusControl(string name) { focusedControl = name; }
	}
}
