/*
 * Cycles the _Emission colour between green-heavy and blue-heavy as stage rises by speed per
 * second. In the first half green goes from 1 to 0.4 and blue from 0.4 to 1, and the second half
 * reverses this.
 */
using UnityEngine;

public class FluxEmissiveColor : MonoBehaviour 
{
  public Renderer rendererWhoseMaterialShallFlux;

  private float stage = 0f;
  public float speed = 0.3f;
  
  void Update ()
  {
    if (!rendererWhoseMaterialShallFlux ||
      !rendererWhoseMaterialShallFlux.material)
    {
      return;
    }
    if (stage < 0.5f) 
    {
      float t0 = (stage / 0.5f) * 0.6f;
      
      rendererWhoseMaterialShallFlux.material.SetColor ("_Emission", new Color (0.3f, (0.6f - t0) + 0.4f, t0 + 0.4f, 1.0f));
    } 
    else if (stage < 1)
    {
      float t1 = ((stage - 0.5f) / 0.5f) * 0.6f;
      
      rendererWhoseMaterialShallFlux.material.SetColor ("_Emission", new Color (0.3f, t1 + 0.4f, (0.6f - t1) +0.4f, 1.0f));
    }
    else
    {
      // A stage of 1 or more resets to 0, and no colour is set on that frame.
      stage = 0f;
    }
    stage += speed*Time.deltaTime;
  }
}
