// Stand-in only (Unity has no such type): the host's side of input, and the GUI transcript.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class HostInput {
		// A Click or Select text; a trailing " #N" picks the Nth matching control of the frame.
		class Offer {
			public string full, text;
			public int nth, seen;
			public Offer(string s) {
				full = text = s;
				int i = s.LastIndexOf(" #");
				if (i >= 0 && int.TryParse(s.Substring(i + 2), out nth)) text = s.Substring(0, i); else nth = 1;
			}
			public bool Match(string label) { return label == text && ++seen == nth; }
		}

		// Queued host actions apply one per frame, in order (so typed text goes a character a frame).
		static readonly Queue<Action> queue = new Queue<Action>();
		static Offer click, select;
		static char typed;
		static bool pressAt;
		static int release = -1;
		internal static Vector2 mouse;
		internal static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
		internal static string key;

		public static readonly List<string> Transcript = new List<string>();
		public static string LastUnmatched;
		public static bool Busy { get { return queue.Count > 0; } }

		public static void Click(string text) { queue.Enqueue(() => click = new Offer(text)); }
		public static void Select(string text) { queue.Enqueue(() => select = new Offer(text)); }
		public static void Key(string name) { queue.Enqueue(() => key = name); }
		public static void MoveMouse(float x, float y) { queue.Enqueue(() => mouse = new Vector2(x, y)); }
		public static void Type(string text) {
			foreach (char c in text) queue.Enqueue(() => typed = c);
		}
		public static void ClickAt(float x, float y, int button = 0) {
			queue.Enqueue(() => {
				mouse = new Vector2(x, y);
				held[button] = pressed[button] = pressAt = true;
				release = button;
			});
		}
		public static void MouseButton(int button, bool down) {
			queue.Enqueue(() => {
				held[button] = down;
				if (down) pressed[button] = true; else released[button] = true;
			});
		}

		public static void BeginFrame() {
			Array.Clear(pressed);
			Array.Clear(released);
			key = null;
			if (release >= 0) {
				held[release] = false;
				released[release] = true;
				release = -1;
			}
			if (queue.Count > 0) queue.Dequeue()();
		}

		public static void BeginGUI() {
			Transcript.Clear();
			Event.current.type = EventType.Repaint;
		}

		public static void EndGUI() {
			if (click != null) LastUnmatched = click.full;
			if (select != null) LastUnmatched = select.full;
			click = select = null;
			typed = '\0';
			pressAt = false;
		}

		public static void Reset() {
			queue.Clear();
			EndGUI();
			LastUnmatched = null;
			release = -1;
			key = null;
			mouse = new Vector2();
			Array.Clear(held);
			Array.Clear(pressed);
			Array.Clear(released);
			Transcript.Clear();
			GUI.skin = null;
			GUI.color = GUI.contentColor = GUI.backgroundColor = Color.white;
			Screen.SetResolution(1024, 768, true);
			Screen.showCursor = true;
		}

		// The key given by Key(name) this frame, matched by KeyCode name or Unity key name; "1" also matches Alpha1.
		internal static bool KeyIs(string name) {
			return key != null && (Same(key, name) || Same("Alpha" + key, name) || Same(key, "Alpha" + name));
		}
		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		// The transcript label of a button: its texture's name, else its text, else its style's name.
		internal static string Caption(string text, Texture image, GUIStyle style) {
			if (image != null) return image.name;
			return string.IsNullOrEmpty(text) ? style?.name : text;
		}

		// Whether the host clicked this control: by its label, or by a ClickAt inside its rect.
		static bool Hit(string label, Rect? rect) {
			if (rect.HasValue && pressAt && rect.Value.Contains(mouse)) {
				pressAt = false;
				return true;
			}
			if (click == null || !click.Match(label)) return false;
			click = null;
			return true;
		}

		internal static void Text(string text) {
			if (!string.IsNullOrEmpty(text)) Transcript.Add(text);
		}

		internal static void Image(Texture image) {
			if (image != null) Transcript.Add("[image: " + image.name + "]");
		}

		internal static bool Button(string label, Rect? rect) {
			bool hit = Hit(label, rect);
			Rect r = rect.GetValueOrDefault();
			Transcript.Add("[" + label + "]" + (rect.HasValue ? string.Format(" @{0},{1},{2},{3}", (int)r.x, (int)r.y, (int)r.width, (int)r.height) : ""));
			return hit;
		}

		internal static bool Toggle(bool value, string text, Rect? rect) {
			if (Hit(text, rect)) value = !value;
			Transcript.Add((value ? "[x] " : "[ ] ") + text);
			return value;
		}

		// Like Unity's, a text field shows a null string as empty and returns an empty one.
		internal static string TextInput(string text) {
			text = text ?? "";
			if (typed != '\0') text += typed;
			typed = '\0';
			Transcript.Add("[text: " + text + "]");
			return text;
		}

		internal static int Choose(int selected, string[] items) {
			for (int i = 0; select != null && i < items.Length; i++) {
				if (!select.Match(items[i])) continue;
				selected = i;
				select = null;
			}
			string[] shown = (string[])items.Clone();
			if (selected >= 0 && selected < shown.Length) shown[selected] = "*" + shown[selected] + "*";
			Transcript.Add("(select) " + string.Join(" | ", shown));
			return selected;
		}
	}
}
