// Stand-in for Unity's Mesh and MeshFilter: vertices and per-submesh triangles; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Mesh : Object {
		// Arrays are replaced, never changed in place, so a memberwise copy shares nothing it could change.
		Vector3[] verts = new Vector3[0];
		int[][] subs = { new int[0] };

		public Vector3[] vertices {
			get { return (Vector3[])verts.Clone(); }
			set { verts = (Vector3[])value.Clone(); }
		}

		// All submeshes' triangles; setting makes a single submesh.
		public int[] triangles {
			get {
				List<int> all = new List<int>();
				foreach (int[] t in subs) {
					all.AddRange(t);
				}
				return all.ToArray();
			}
			set { subs = new int[][] { (int[])value.Clone() }; }
		}

		public int subMeshCount {
			get { return subs.Length; }
			set {
				int[][] s = new int[value][];
				for (int i = 0; i < value; i++) {
					s[i] = i < subs.Length ? subs[i] : new int[0];
				}
				subs = s;
			}
		}

		public int[] GetTriangles(int submesh) {
			return (int[])subs[submesh].Clone();
		}

		public void SetTriangles(int[] triangles, int submesh) {
			int[][] s = (int[][])subs.Clone();
			s[submesh] = (int[])triangles.Clone();
			subs = s;
		}
	}

	public sealed class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }

		// Stand-in: no per-filter copy of the shared mesh.
		public Mesh mesh {
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}
}
