// Stand-in for Unity's GUIStyle and GUIStyleState: plain style settings (nothing is drawn).
namespace UnityEngine {
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public sealed class GUIStyle {
		public static GUIStyle none { get; } = new GUIStyle();
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onFocused = new GUIStyleState();
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
		public Font font;

		public GUIStyle() {}
		public GUIStyle(GUIStyle other) {
			name = other.name;
			normal = Copy(other.normal);
			hover = Copy(other.hover);
			focused = Copy(other.focused);
			onNormal = Copy(other.onNormal);
			onHover = Copy(other.onHover);
			onFocused = Copy(other.onFocused);
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			font = other.font;
		}

		static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }

		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
	}
}
