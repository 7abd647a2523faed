// Stand-in for Unity's standard asset MeshCombineUtility: joins mesh parts into one mesh.
using System.Collections.Generic;
using UnityEngine;

public static class MeshCombineUtility {
	public struct MeshInstance {
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// Each instance adds all its mesh's vertices (moved by its matrix) and its submesh's triangles; strips are not made.
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips) {
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance c in combines) {
			if (c.mesh == null) {
				continue;
			}
			foreach (int t in c.mesh.GetTriangles(c.subMeshIndex)) {
				triangles.Add(t + vertices.Count);
			}
			foreach (Vector3 v in c.mesh.vertices) {
				vertices.Add(c.transform.MultiplyPoint(v));
			}
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
