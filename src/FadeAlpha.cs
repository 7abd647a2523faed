/*
 * Works through alphaTimes in array order. For each entry it waits until that entry's startTime,
 * measured against Time.time, then lerps the GUITexture alpha from its current value to the
 * entry's alpha until endTime, and finally sets the alpha exactly.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Effects/FadeAlpha")]
public class FadeAlpha : MonoBehaviour
{
  [System.Serializable]
  public class AlphaTime
  {
    public float alpha;
    public float startTime;
    public float endTime;
  }
  public AlphaTime[] alphaTimes;

  protected IEnumerator Start()
  {
    if (!guiTexture)
    {
      yield break;
    }

    Color curColor = guiTexture.color;
    foreach (AlphaTime curAlphaTime in alphaTimes)
    {
      if (curAlphaTime == null)
      {
        continue;
      }

      yield return new WaitForSeconds(Mathf.Max(0, curAlphaTime.startTime - Time.time));
      float startTime = Time.time;
      float startAlpha = guiTexture.color.a;
      while (Time.time < curAlphaTime.endTime)
      {
        // The ratio uses the scheduled span, so an entry that starts late does not finish by
        // itself; e.g. startTime 2 and endTime 4 begun at 3 reach only 0.5 of the way, and the
        // assignment after the loop completes it.
        curColor.a = Mathf.Lerp(startAlpha, curAlphaTime.alpha, (Time.time-startTime)/(curAlphaTime.endTime-curAlphaTime.startTime));
        guiTexture.color = curColor;
        yield return 0;
      }
      curColor.a = curAlphaTime.alpha;
      guiTexture.color = curColor;
    }
  }
}
