/*
 * Sets emission inversely to happiness: 0 gives maxEmission and 1 gives none; e.g. 0.75 with 20
 * gives 5.
 */
using UnityEngine;

[AddComponentMenu("Effects/GraveStink")]
[RequireComponent(typeof (ParticleEmitter))]
public class GraveStink : MonoBehaviour 
{
  public float maxEmission = 20;

  public void StinkFromHappiness(float happiness)
  {
    if (!particleEmitter)
    {
      return;
    }
    float emission = (1-happiness)*maxEmission;
    particleEmitter.maxEmission = emission;
    particleEmitter.minEmission = emission;
  }
}
