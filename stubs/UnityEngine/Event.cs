// Stand-in for Unity's Event and EventType: the one OnGUI pass a frame is a Repaint.
using System;

namespace UnityEngine {
	public enum EventType {
		MouseDown = 0,
		MouseUp = 1,
		KeyDown = 4,
		Repaint = 7,
		[Obsolete("Use EventType.Repaint")] repaint = 7,
		Layout = 8
	}

	public sealed class Event {
		public static Event current { get; set; } = new Event();
		public EventType type { get; set; }
	}
}
