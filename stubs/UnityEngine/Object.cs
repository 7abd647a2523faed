// Stand-in for Unity's Object: names, Unity's fake null after Destroy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string m_name;
		internal bool destroyed;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}
		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		/// <summary>
		/// Gives only the short type name, as in "Cube (GameObject)"; Unity's Object.ToString
		/// includes the namespace, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		/// <summary>
		/// Compares references only, so a destroyed object is not Equal to null here even though ==
		/// says it is; Unity's Equals follows the same fake-null rule as ==.
		/// </summary>
		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		// Takes effect at the end of the frame in which it falls due.
		public static void Destroy(Object obj, float t) {
			if ((object)obj != null) {
				Host.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			}
		}

		public static void DestroyImmediate(Object obj) {
			if ((object)obj != null) {
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow() {
			destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) {
				go = ((Component)target).gameObject;
			}
			if ((object)go != null) {
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static Object Instantiate(Object original) {
			return Instantiate(original, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Instantiate(original, position, rotation, true);
		}

		static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place) {
			if (!original) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) {
				source = ((Component)original).gameObject;
			}
			if ((object)source == null) {
				// A plain object is copied shallowly, so its lists, arrays and other reference
				// fields stay shared with the original and non-serialized fields are copied too;
				// Unity copies serialized data into an independent object.
				Object copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.SetName(original.name + "(Clone)");
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneObject(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map)) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (place) {
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			else {
				clone.transform.localPosition = source.transform.localPosition;
				clone.transform.localRotation = source.transform.localRotation;
			}
			foreach (GameObject go in clone.Hierarchy()) {
				go.Wake();
			}
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.selfActive = source.selfActive;
			map[source] = go;
			map[source.transform] = go.transform;
			if ((object)parent != null) {
				go.transform.SetParentRaw(parent);
			}
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				CloneObject(child.gameObject, go.transform, map);
			}
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		// Unity copies serialized fields: public ones and [SerializeField] ones; the engine's own
		// components keep their state in private fields, so those are copied whole.
		static List<FieldInfo> CopiedFields(Type type) {
			List<FieldInfo> fields;
			if (fieldCache.TryGetValue(type, out fields)) {
				return fields;
			}
			fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) {
						continue;
					}
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) {
						fields.Add(f);
					}
				}
			}
			fieldCache[type] = fields;
			return fields;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			foreach (FieldInfo f in CopiedFields(from.GetType())) {
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map) {
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) {
				return value;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped)) {
				return mapped;
			}
			if (value is Object) {
				return value;
			}
			Type type = value.GetType();
			if (type.IsArray) {
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = copy;
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList && type.IsGenericType) {
				IList list = (IList)Activator.CreateInstance(type);
				map[value] = list;
				foreach (object item in (IList)value) {
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			if (value is IDictionary && type.IsGenericType) {
				IDictionary dict = (IDictionary)Activator.CreateInstance(type);
				map[value] = dict;
				foreach (DictionaryEntry e in (IDictionary)value) {
					dict[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				}
				return dict;
			}
			if (type.IsClass && (type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace == "UnityEngine") && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
				object copy = Activator.CreateInstance(type, true);
				map[value] = copy;
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
