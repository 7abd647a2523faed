using UnityEngine;

/// <summary>
/// Simple script that sets the material's render queue to a specific value. Only executes once, on Start().
/// </summary>
[RequireComponent(typeof(Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
    public int[] queues;
    public int queue = 1;

    protected void Start()
    {
        // A null queues array skips the single queue value as well.
        if (!renderer || !renderer.sharedMaterial || queues == null)
            return;

        // The single queue applies to the first shared material; queues then override per slot,
        // but only for as many slots as both arrays have.
        renderer.sharedMaterial.renderQueue = queue;

        for (int i = 0; i < queues.Length && i < renderer.sharedMaterials.Length; i++)
            renderer.sharedMaterials[i].renderQueue = queues[i];
    }
}
