using UnityEngine;
using System.Collections.Generic;

// A stack of interface states, PLAYING at the bottom, deciding which actions the interface allows now.
public static class InterfaceStates {
	static List<InterfaceState> stack = new List<InterfaceState> { InterfaceState.PLAYING };
	static List<ICursorOccluding> occluders = new List<ICursorOccluding>();

	public static InterfaceState Current {
		get {
			return stack[stack.Count - 1];
		}
	}

	// PLAYING allows all but MENUCLOSE; MENU only MENUCLOSE; ANIMATING and TUTORIAL (a tip showing) only SHOWGAMEGUI.
	public static bool AllowedAction(InterfaceAction action) {
		switch (Current) {
		case InterfaceState.PLAYING:
			return action != InterfaceAction.MENUCLOSE;
		case InterfaceState.MENU:
			return action == InterfaceAction.MENUCLOSE;
		default:
			return action == InterfaceAction.SHOWGAMEGUI;
		}
	}

	public static void SetAndPush(InterfaceState state) {
		stack.Add(state);
	}

	public static void Pop() {
		if (stack.Count > 1) {
			stack.RemoveAt(stack.Count - 1);
		}
	}

	public static void RegisterCursorOcclusion(ICursorOccluding occluder) {
		occluders.Add(occluder);
	}

	// True when any live registered occluder covers the mouse (in GUI coordinates).
	public static bool CursorOccluded {
		get {
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			foreach (ICursorOccluding occluder in occluders) {
				if (occluder is Object && !(Object)occluder) {
					continue;
				}
				if (occluder.OccludesPosition(mouse)) {
					return true;
				}
			}
			return false;
		}
	}

	// Statics outlive a scene: a new scene starts from PLAYING with no occluders (TimeManager.Awake calls this).
	public static void Reset() {
		stack.Clear();
		stack.Add(InterfaceState.PLAYING);
		occluders.Clear();
	}
}
