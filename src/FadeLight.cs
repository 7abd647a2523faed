/*
 * Fades the light's colour linearly to black over length seconds from Start and then sets it
 * exactly to black. A missing light or a zero length does nothing.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Effects/FadeLight")]
public class FadeLight : MonoBehaviour
{
  public float length = 1f;

  protected IEnumerator Start()
  {
    if (!light || length == 0f)
    {
      yield break;
    }

    Color startValue = light.color;
    float startTime = Time.time;
    while(Time.time < startTime + length)
    {
      light.color = Color.Lerp(startValue, Color.black, (Time.time - startTime)/length);
      yield return 0;
    }
    light.color = Color.black;
  }
}
