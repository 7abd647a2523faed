// The stand-in engine's host side: what Unity's player does (scene list, player loop, coroutines, level loading).
// The example program and the tests drive it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loading;
		internal static string pendingLevel;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Seconds of game time each frame advances.
		public static float FrameTime = 0.02f;
		// Builds the named level's objects; set by the host program. Returns false when it has no such scene.
		public static Func<string, bool> LevelBuilder;
		public static bool QuitRequested;
		public static int ExceptionCount;
		public static readonly List<string> LogLines = new List<string>();
		public static Action<string> LogHandler;

		public static IEnumerable<GameObject> SceneObjects {
			get { return objects.ToArray(); }
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		public static void SetPaths(string dataPath, string persistentDataPath) {
			Application.dataPath = dataPath;
			Application.persistentDataPath = persistentDataPath;
		}

		// A GameObject that is an asset (a prefab): it is not in the scene, never runs, and is only instantiated.
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name, false);
			go.isPrefab = true;
			return go;
		}

		// Makes an existing object and its children into a prefab, out of the scene.
		public static void MakePrefab(GameObject go) {
			foreach (GameObject g in go.Hierarchy()) {
				g.isPrefab = true;
				objects.Remove(g);
			}
		}

		// Clears everything, as on a fresh start of the player.
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				go.DestroyNow();
			}
			objects.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			touching.Clear();
			pendingLevel = null;
			loading = false;
			QuitRequested = false;
			ExceptionCount = 0;
			LogLines.Clear();
			Time.Reset();
			HostInput.Reset();
			PlayerPrefs.Reset();
			Application.loadedLevelName = null;
		}

		// Destroys all but the kept objects and builds the level; Awake runs once the whole level is built.
		public static void LoadLevel(string name) {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.transform.root.gameObject.keepOnLoad) {
					go.DestroyNow();
				}
			}
			Application.loadedLevelName = name;
			bool built;
			BeginLoad();
			try {
				built = LevelBuilder != null && LevelBuilder(name);
			}
			finally {
				EndLoad();
			}
			if (!built) {
				Debug.Log("Loaded level " + name + " (no scene builder for it)");
			}
		}

		public static void BeginLoad() {
			loading = true;
		}

		public static void EndLoad() {
			loading = false;
			foreach (GameObject go in objects.ToArray()) {
				go.Wake();
			}
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i++) {
				Frame();
			}
		}

		// Runs frames until `seconds` of game time have passed.
		public static void Wait(float seconds) {
			float end = Time.time + seconds - FrameTime * 0.5f;
			while (Time.time < end) {
				Frame();
			}
		}

		public static void Frame() {
			Time.Advance(FrameTime);
			HostInput.BeginFrame();
			List<Component> live = LiveComponents();
			foreach (Component c in live) {
				if (c is MonoBehaviour && !c.started && Live(c)) {
					c.started = true;
					object result = Invoke(c, "Start", null);
					if (result is IEnumerator) {
						StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
					}
				}
			}
			// FixedUpdate runs exactly once per frame here; Unity runs it on its own fixed
			// timestep, zero or more times per frame.
			Call(live, "FixedUpdate");
			StepTriggers(live);
			Call(live, "Update");
			foreach (Component c in live) {
				if (Live(c)) {
					c.EngineUpdate();
				}
			}
			StepCoroutines();
			Call(live, "LateUpdate");
			foreach (Component c in live) {
				// Called once per frame whenever the renderer is enabled; Unity calls it once for
				// each camera the object is visible to.
				if (c is MonoBehaviour && FindMethod(c.GetType(), "OnWillRenderObject") != null && c.started && Live(c)) {
					Renderer r = c.gameObject.renderer;
					if ((object)r != null && r.enabled) {
						Invoke(c, "OnWillRenderObject", null);
					}
				}
			}
			HostInput.BeginGUI();
			// OnGUI runs once per frame here; Unity calls it several times per frame, once for
			// each GUI event such as layout, repaint and input.
			Call(LiveComponents(), "OnGUI");
			HostInput.EndGUI();
			// Delayed destroys finish after OnGUI here; Unity finishes them after the Update loop
			// and before rendering.
			for (int i = 0; i < pendingDestroys.Count; i++) {
				if (pendingDestroys[i].Value <= Time.time + 1e-4f) {
					Object o = pendingDestroys[i].Key;
					pendingDestroys.RemoveAt(i--);
					o.DestroyNow();
				}
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static List<Component> LiveComponents() {
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.active) {
					list.AddRange(go.components);
				}
			}
			return list;
		}

		static bool Live(Component c) {
			if (c.destroyed || !c.awoken || !c.gameObject.active) {
				return false;
			}
			Behaviour b = c as Behaviour;
			return (object)b == null || b.enabled;
		}

		static void Call(List<Component> list, string method) {
			foreach (Component c in list) {
				if (c is MonoBehaviour && c.started && Live(c)) {
					Invoke(c, method, null);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) {
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		// Calls a message method by name (private ones too) with an optional argument; false if there is none.
		internal static bool Send(Component c, string name, object arg = null) {
			if (!(c is MonoBehaviour) || FindMethod(c.GetType(), name) == null) {
				return false;
			}
			object result = Invoke(c, name, arg);
			if (result is IEnumerator && c.gameObject.active) {
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
			return true;
		}

		static object Invoke(Component c, string name, object arg) {
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e) {
				ExceptionCount++;
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(object owner) {
			foreach (Coroutine co in coroutines) {
				if ((object)co.owner == owner || (object)co.owner.gameObject == owner) {
					co.done = true;
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		static void Step(Coroutine co) {
			co.lastStep = Time.frameCount;
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
					return;
				}
			}
			catch (Exception e) {
				co.done = true;
				ExceptionCount++;
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return;
			}
			co.waitFor = co.routine.Current;
			WaitForSeconds wait = co.waitFor as WaitForSeconds;
			if (wait != null) {
				co.resumeTime = Time.time + wait.seconds;
			}
		}

		static void StepCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.lastStep == Time.frameCount) {
					continue;
				}
				if (co.owner.destroyed || !co.owner.gameObject.active) {
					co.done = true;
					continue;
				}
				Coroutine inner = co.waitFor as Coroutine;
				if (co.waitFor is WaitForSeconds && Time.time + 1e-4f < co.resumeTime) {
					continue;
				}
				if (inner != null && !inner.done) {
					continue;
				}
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		// Trigger messages: a pair of live colliders, at least one a trigger, whose boxes overlap.
		static void StepTriggers(List<Component> live) {
			List<Collider> colliders = new List<Collider>();
			foreach (Component c in live) {
				if (c is Collider && Live(c)) {
					colliders.Add((Collider)c);
				}
			}
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Only box overlap counts here and no OnTriggerStay is sent; Unity also needs
					// a Rigidbody on one of the pair and sends OnTriggerStay each step while they
					// touch.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a.bounds, b.bounds)) {
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
					}
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in now) {
				if (!touching.Contains(pair)) {
					TriggerMessage(pair, "OnTriggerEnter");
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in touching) {
				if (!now.Contains(pair)) {
					TriggerMessage(pair, "OnTriggerExit");
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Overlap(Bounds a, Bounds b) {
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		static void TriggerMessage(KeyValuePair<Collider, Collider> pair, string message) {
			if (!pair.Key.destroyed && !pair.Value.destroyed) {
				pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
				pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type t in a.GetTypes()) {
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) {
						return t;
					}
				}
			}
			throw new ArgumentException("No component type named " + name);
		}

		internal static void Log(string kind, object message) {
			string line = kind + (message == null ? "Null" : message.ToString());
			LogLines.Add(line);
			if (LogHandler != null) {
				LogHandler(line);
			}
		}
	}
}
