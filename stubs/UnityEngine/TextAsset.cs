// Stand-in for Unity's TextAsset: a text the host supplies.
namespace UnityEngine {
	public class TextAsset : Object {
		// Stand-in only: Unity's text assets come from the asset pipeline.
		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; private set; }
	}
}
