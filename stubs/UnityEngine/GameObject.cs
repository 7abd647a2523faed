// Stand-in for Unity's GameObject: a named node holding components, with Unity 3's per-object active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		string m_name;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool register) {
			m_name = name;
			components.Add(new Transform { gameObject = this });
			if (register) {
				Host.Register(this);
			}
		}

		internal override string GetName() { return m_name; }
		internal override void SetName(string value) { m_name = value; }

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		// Unity 3: each object has its own active flag; children are not affected.
		public bool active {
			get { return selfActive && !destroyed; }
			set {
				if (selfActive == value) {
					return;
				}
				selfActive = value;
				if (value) {
					Wake();
				}
				else {
					Sleep();
				}
			}
		}

		public void SetActiveRecursively(bool state) {
			foreach (GameObject go in Hierarchy()) {
				go.active = state;
			}
		}

		internal List<GameObject> Hierarchy() {
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++) {
				foreach (Transform child in list[i].transform.children) {
					list.Add(child.gameObject);
				}
			}
			return list;
		}

		internal bool InScene {
			get { return !isPrefab && !destroyed; }
		}

		// Awake once, then OnEnable, for the components of an active object in the scene.
		internal void Wake() {
			if (!InScene || !selfActive || Host.loading) {
				return;
			}
			foreach (Component c in components.ToArray()) {
				c.Wake();
			}
		}

		internal void Sleep() {
			foreach (Component c in components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (c.awoken && (object)b != null && b.enabled) {
					Host.Send(c, "OnDisable");
				}
			}
			Host.StopCoroutines(this);
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type needed in new Type[] { require.m_Type0, require.m_Type1 }) {
					if (needed != null && !needed.IsAbstract && (object)GetComponent(needed) == null) {
						AddComponent(needed);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (InScene && selfActive && !Host.loading) {
				c.Wake();
			}
			return c;
		}

		public Component AddComponent(string className) {
			return AddComponent(Host.FindType(className));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) {
				if (!c.destroyed && c.GetType().Name == type) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type) {
			List<Component> list = new List<Component>();
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					list.Add(c);
				}
			}
			return list.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) {
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> list = new List<Component>();
			foreach (GameObject go in Hierarchy()) {
				if (includeInactive || go.active) {
					list.AddRange(go.GetComponents(type));
				}
			}
			return list.ToArray();
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					received |= Host.Send(c, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public bool CompareTag(string t) {
			return tag == t;
		}

		/// <summary>
		/// Only an exact name match among active objects; Unity also treats a name containing '/'
		/// as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Host.objects) {
				if (go.active && go.name == name) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in Host.objects) {
				if (go.active && go.tag == tag) {
					return go;
				}
			}
			return null;
		}

		internal override void DestroyNow() {
			if (destroyed) {
				return;
			}
			if (selfActive && InScene) {
				Sleep();
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.DestroyNow();
			}
			foreach (Component c in components.ToArray()) {
				if (c.awoken) {
					Host.Send(c, "OnDestroy");
				}
				c.destroyed = true;
			}
			destroyed = true;
			transform.SetParentRaw(null);
			Host.objects.Remove(this);
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Light light { get { return (Light)GetComponent(typeof(Light)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
	}
}
