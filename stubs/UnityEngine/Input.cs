// Stand-in for Unity's Input and KeyCode: reads what HostInput set for this frame.
using System;

namespace UnityEngine {
	public enum KeyCode {
		None, Escape, Return, Space, Backspace, Tab,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		Mouse0, Mouse1
	}

	public static class Input {
		public static Vector3 mousePosition { get { return new Vector3(HostInput.mouse.x, Screen.height - HostInput.mouse.y, 0); } }
		public static bool anyKeyDown { get { return HostInput.key != null || Array.IndexOf(HostInput.pressed, true) >= 0; } }

		public static bool GetMouseButton(int button) { return HostInput.held[button]; }
		public static bool GetMouseButtonDown(int button) { return HostInput.pressed[button]; }
		public static bool GetMouseButtonUp(int button) { return HostInput.released[button]; }

		public static bool GetKeyDown(KeyCode key) { return key >= KeyCode.Mouse0 ? HostInput.pressed[key - KeyCode.Mouse0] : HostInput.KeyIs(key.ToString()); }
		public static bool GetKeyDown(string name) { return HostInput.KeyIs(name); }
		// A host key is down for one frame only, so it is held only in that frame.
		public static bool GetKey(KeyCode key) { return key >= KeyCode.Mouse0 ? HostInput.held[key - KeyCode.Mouse0] : GetKeyDown(key); }
		public static bool GetKey(string name) { return HostInput.KeyIs(name); }
	}
}
