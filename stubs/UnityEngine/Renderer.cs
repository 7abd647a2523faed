// Stand-in for Unity's Renderer and MeshRenderer: hold an enabled flag and materials; nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		Material[] mats = new Material[0];

		public bool enabled { get; set; } = true;

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set {
				Material[] m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1];
				m[0] = value;
				mats = m;
			}
		}

		public Material[] sharedMaterials {
			get { return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); }
		}

		// Like Unity, reading material(s) gives this renderer its own copy of each shared material once.
		public Material material {
			get { return materials.Length > 0 ? mats[0] : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials {
			get {
				Material[] m = (Material[])mats.Clone();
				for (int i = 0; i < m.Length; i++) {
					if (m[i] != null && m[i].owner != this) {
						m[i] = new Material(m[i]);
						m[i].owner = this;
					}
				}
				mats = m;
				return (Material[])m.Clone();
			}
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}
}
