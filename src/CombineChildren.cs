/*
 * Merges the meshes of this object and its children into one mesh per material when the scene
 * starts. Each enabled renderer that has a mesh adds one instance per material slot to a Hashtable
 * keyed by material, and that renderer is then disabled. If there is only one material group, it
 * is combined onto this object itself; if there are several, each gets a new child object.
 * Vertices are placed in this object's local space, so the result draws where the sources did.
 */
using System.Collections;
using System;
using UnityEngine;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {

    public bool generateTriangleStrips = true;

    void Start() {
        Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        Hashtable materialToMesh = new Hashtable();

        for(int i = 0, il = filters.Length; i < il; i++) {
            MeshFilter filter = (MeshFilter)filters[i];
            Renderer curRenderer = filters[i].renderer;
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
            instance.mesh = filter.sharedMesh;

            if(curRenderer != null && curRenderer.enabled && instance.mesh != null) {
                // The child-to-world step followed by the world-to-this-object step puts each
                // source's vertices in this object's local space, which is the space the combined
                // mesh is drawn in.
                instance.transform = myTransform * filter.transform.localToWorldMatrix;
                Material[] materials = curRenderer.sharedMaterials;

                for(int m = 0, ml = materials.Length; m < ml; m++) {
                    // Clamps the material slot to the last submesh: with three materials and two
                    // submeshes, slot 2 uses submesh 1.
                    instance.subMeshIndex = Math.Min(m, instance.mesh.subMeshCount - 1);
                    ArrayList objects = (ArrayList)materialToMesh[materials[m]];
                    if(objects != null) {
                        objects.Add(instance);
                    } else {
                        objects = new ArrayList();
                        objects.Add(instance);
                        materialToMesh.Add(materials[m], objects);
                    }
                }
                // A source is hidden only after its geometry has been queued; renderers that were
                // skipped above stay as they were.
                curRenderer.enabled = false;
            }
        }

        foreach(DictionaryEntry de in materialToMesh) {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            if(materialToMesh.Count == 1) {
                if(GetComponent(typeof(MeshFilter)) == null) {
                    gameObject.AddComponent(typeof(MeshFilter));
                }
                if(!GetComponent("MeshRenderer")) {
                    gameObject.AddComponent("MeshRenderer");
                }
                MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                renderer.enabled = true;
            } else {
                GameObject go = new GameObject("Combined mesh");
                go.transform.parent = transform;
                // An identity local transform keeps the child in this object's space, which
                // matches the vertex transform used above.
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }
}
