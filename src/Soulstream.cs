using UnityEngine;
using System.Collections;

/// <summary>
/// A wide, short-lived stream of lithode that appears when Jojo resurrects.
/// </summary>
[AddComponentMenu("Effects/Soulstream")]
public class Soulstream : MonoBehaviour
{
    public ParticleEmitter[] emitters;
    public float length;

    protected IEnumerator Start()
    {
        if (emitters == null)
            yield break;
        
        // The stream runs for length seconds before emission stops.
        yield return new WaitForSeconds(length);

        // Introduce reminder of lithode
        Tutorials.ShowTip("lithode");
        
        // Turn off emitters individually so that all particles continue to man. rather than suddenly disappearing
        foreach (ParticleEmitter emitter in emitters)
            emitter.emit = false;

        // Everything's been emitted and we can stop
        yield return new WaitForSeconds(10f);

        // We're done, goodbye!
        Destroy(gameObject);
    }
}
