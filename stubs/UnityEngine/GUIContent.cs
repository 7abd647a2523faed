// Stand-in for Unity's GUIContent: the text of a control.
namespace UnityEngine {
	public class GUIContent {
		public string text { get; set; }

		public GUIContent(string text) { this.text = text; }
	}
}
