/*
 * Winds a particle emitter down by lowering its emission by one every dropParticleEvery seconds
 * until it reaches zero or life seconds pass. It then detaches the child transforms and turns
 * emission off.
 */
using UnityEngine;
using System.Collections;

public class DestroyParticleEmitter : MonoBehaviour
{
  public float life = 30f;
  public float dropParticleEvery = 3f;

  float deathTime;

  IEnumerator Start()
  {
    if (!particleEmitter)
    {
      yield break;
    }

    deathTime = Time.time + life;
    for (float i = particleEmitter.maxEmission; i > 0f && Time.time < deathTime; i--)
    {
      particleEmitter.minEmission = i;
      particleEmitter.maxEmission = i;

      yield return new WaitForSeconds(dropParticleEvery);
    }
    foreach (Transform curChild in transform)
    {
      curChild.parent = null;
    }
    particleEmitter.emit = false;
  }
}
