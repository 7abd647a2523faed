// Stand-in for Unity's Component, Behaviour and MonoBehaviour: parts attached to a GameObject.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		internal override string GetName() { return gameObject.name; }
		internal override void SetName(string value) { gameObject.name = value; }

		// Called by the engine loop once a frame, after Update, while the component is live.
		protected internal virtual void EngineUpdate() {
		}

		// Called by the engine when the component awakes, before its Awake.
		protected internal virtual void EngineAwake() {
		}

		internal void Wake() {
			if (destroyed) {
				return;
			}
			if (!awoken) {
				awoken = true;
				EngineAwake();
				Host.Send(this, "Awake");
			}
			Behaviour b = this as Behaviour;
			if ((object)b != null && b.enabled && !destroyed) {
				Host.Send(this, "OnEnable");
			}
		}

		internal override void DestroyNow() {
			if (destroyed) {
				return;
			}
			Behaviour b = this as Behaviour;
			if (awoken && (object)b != null && b.enabled && gameObject.active) {
				Host.Send(this, "OnDisable");
			}
			if (awoken) {
				Host.Send(this, "OnDestroy");
			}
			Host.StopCoroutines(this);
			destroyed = true;
			gameObject.components.Remove(this);
		}

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		/// <summary>
		/// A plain string comparison here; Unity also rejects a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return gameObject.tag == t; }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Light light { get { return gameObject.light; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component {
		bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value) {
					return;
				}
				m_enabled = value;
				if (awoken && gameObject.active) {
					Host.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			for (Type t = GetType(); t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == methodName && m.GetParameters().Length <= 1 && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
						object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
						return StartCoroutine((IEnumerator)m.Invoke(this, args));
					}
				}
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		public void StopAllCoroutines() {
			Host.StopCoroutines(this);
		}
	}
}
