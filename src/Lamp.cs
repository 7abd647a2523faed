/*
 * Each frame, switches the light and lens flare on while TimeManager.TimeOfDay is above lampTime,
 * and off otherwise.
 */
using UnityEngine;

[AddComponentMenu("Effects/Lamp")]
public class Lamp : MonoBehaviour 
{
  public float lampTime;
  public LensFlare lensFlare;

  void Update()
  {
    if (!light || !lensFlare)
    {
      return;
    }

    if (TimeManager.TimeOfDay > lampTime)
    {
      light.enabled = true;
      lensFlare.enabled = true;
    }
    else
    {
      light.enabled = false;
      lensFlare.enabled = false;
    }
  }
}
