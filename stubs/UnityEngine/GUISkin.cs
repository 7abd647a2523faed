// Stand-in for Unity's GUISkin: a set of named GUI styles.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GUISkin : Object {
		public Font font = new Font();
		public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, label = new GUIStyle { name = "label" };
		public GUIStyle textArea = new GUIStyle { name = "textarea" }, textField = new GUIStyle { name = "textfield" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle(string styleName) {
			List<GUIStyle> all = new List<GUIStyle> { box, button, label, textArea, textField };
			all.AddRange(customStyles);
			return all.Find(s => s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
		}

		// A missing style gives a new one carrying the name, without Unity's error.
		public GUIStyle GetStyle(string styleName) { return FindStyle(styleName) ?? new GUIStyle { name = styleName }; }
	}
}
