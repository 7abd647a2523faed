/*
 * Runs the same timed alpha steps as FadeAlpha, but on the GUIText material colour instead of a
 * GUITexture. It does nothing if either the GUIText or its material is absent.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Effects/FadeAlphaText")]
public class FadeAlphaText : MonoBehaviour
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
    if (!guiText || !guiText.material)
    {
      yield break;
    }

    Color curColor = guiText.material.color;
    foreach (AlphaTime curAlphaTime in alphaTimes)
    {
      if (curAlphaTime == null)
      {
        continue;
      }

      // There is no wait if the entry's absolute startTime has already passed; an endTime already
      // passed skips the lerp and only sets the final alpha.
      yield return new WaitForSeconds(Mathf.Max(0, curAlphaTime.startTime - Time.time));
      float startTime = Time.time;
      float startAlpha = guiText.material.color.a;
      while (Time.time < curAlphaTime.endTime)
      {
        curColor.a = Mathf.Lerp(startAlpha, curAlphaTime.alpha, (Time.time-startTime)/(curAlphaTime.endTime-curAlphaTime.startTime));
        guiText.material.color = curColor;
        yield return 0;
      }
      curColor.a = curAlphaTime.alpha;
      guiText.material.color = curColor;
    }
  }
}
