/*
 * Plays a slideshow of frames on a GUITexture: each frame fades in, holds and fades out while
 * panning and zooming, optionally over subtitled audio, and afterwards the animations play, the
 * blackness overlay fades out and a level loads. Start plays at once or after delayBeforeStart.
 * Escape or the on-screen button calls Skip, which sets the shared skipping flag. The Play
 * coroutine checks that flag on every tick to cut the current frame to a fade-out and stop the
 * loop.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/2DCutscene")]
public class Cutscene2D : MonoBehaviour
{
  public Frame[] frames;
  public GUITexture curFrame;
  public GUITexture blackness;
  public MonoBehaviour coroutines;
  public float normalScale;
  public Vector3 normalPosition;
  public bool playing;
  public bool skipping;
  public Animation[] anims;
  public float secsAfterFade;
  public GUITexture loading;
  public bool playAtStart;
  public float delayBeforeStart;
  [DontLocalize] public string levelToLoadAtEnd;

  public SubbedAudioClip subbedAudioClip;

  public GUISkin graveyardSkin;
  public string skipString;
  public bool skippable;
  public int skipButtonWidth = 200;

  void Start()
  {
    if (playAtStart)
    {
      DoPlay();
    }
    else
    {
      StartCoroutine(WaitAndThenStart());
    }
  }

  IEnumerator WaitAndThenStart()
  {
    yield return new WaitForSeconds(delayBeforeStart);
    DoPlay();
  }

  void DoPlay()
  {
    StartCoroutine(Play());
  }


  void Update()
  {
    if (skippable && Input.GetKeyDown(KeyCode.Escape))
    {
      Skip();

    }
  }

  void OnGUI()
  {
    if (skippable && !skipping)
    {
      // The button sits in the top-right corner with a 5 pixel margin. Its height comes from the
      // skin's button style.
      Rect rect = new Rect(Screen.width - skipButtonWidth - 5, 5, skipButtonWidth, graveyardSkin.button.fixedHeight);

      if (GUI.Button(rect, Localization.Translate(skipString), graveyardSkin.button))
      {
        Skip();
      }
    }
  }


  /// <summary>
  /// Skip only acts once. Later calls return before the audio stop and the message run again.
  /// </summary>
  void Skip()
  {
    if (skipping)
    {
      return;
    }

    skipping = true;
    SubbedAudioManager.PrematureStop();
    // The "Skip" message goes to the same behaviour that runs each frame's named coroutine.
    coroutines.SendMessage("Skip", SendMessageOptions.DontRequireReceiver);
  }

  IEnumerator Play()
  {
    if (frames == null)
    {
      yield break;
    }
    if (subbedAudioClip != null)
    {
      SubbedAudioManager.Play(subbedAudioClip);
    }

    playing = true;

    int frameCount = frames.Length;
    for (int i = 0; i < frameCount; i++)
    {
      Frame curEntry = frames[i];

      if (!skipping && curFrame)
      {
        if (curEntry != null)
        {
          float startTime = Time.time;
          // Fade-in, hold and fade-out in sequence; e.g. fadeTime 1 and displayTime 4 starting at
          // 10 give fade-in to 11, hold to 15 and fade-out to 16.
          float endTime = startTime + curEntry.fadeTime * 2 + curEntry.displayTime;

          if (curEntry.startCoroutine)
          {
            // Starts the coroutine named by the frame on the coroutines behaviour and passes the
            // Frame as its argument.
            coroutines.StartCoroutine(curEntry.coroutine, curEntry);
          }
          curFrame.texture = curEntry.backgroundImage;
          bool skippedFade = false;
          while (Time.time <= endTime)
          {
            // The flag keeps the rewrite to one tick; without it endTime would move forward every
            // tick and never be reached.
            if (skipping && skippedFade == false)
            {
              skippedFade = true;
              // Sets startTime so that startTime + fadeTime + displayTime equals now, e.g. fadeTime 1
              // and displayTime 4 at time 10 give a startTime of 5.
              startTime = Time.time - curEntry.fadeTime - curEntry.displayTime;
              endTime = Time.time + curEntry.fadeTime;
            }

            // Pan and zoom progress across the whole span, fades included, not just the hold.
            float lerpVal = Mathf.InverseLerp(startTime, endTime, Time.time);

            float alpha = 1;
            if (Time.time <= startTime + curEntry.fadeTime)
            {
              alpha = Mathf.InverseLerp(startTime, startTime + curEntry.fadeTime, Time.time);
            }
            else
            {
              // The overlay is set opaque once the first fade-in ends; the loop after all frames
              // fades it back down.
              blackness.color = Color.black;
              if (Time.time >= startTime + curEntry.fadeTime + curEntry.displayTime)
              {
                alpha = (1 - Mathf.InverseLerp(startTime + curEntry.fadeTime + curEntry.displayTime, endTime, Time.time));
              }
            }
            Vector3 offset = Vector3.Lerp(curEntry.startPositionOffset, curEntry.endPositionOffset, lerpVal);
            float zoom = Mathf.Lerp(curEntry.startZoom, curEntry.endZoom, lerpVal);
            // Alpha is halved, so a fully shown frame has alpha .5.
            curFrame.color = new Color(.5f, .5f, .5f, alpha * .5f);
            curFrame.transform.localScale = new Vector3(normalScale * zoom, normalScale * zoom, normalScale * zoom);
            curFrame.transform.localPosition = normalPosition + offset;
            yield return 1;
          }
          // Hides the frame before the next entry's texture is swapped in.
          curFrame.color = new Color(.5f, .5f, .5f, 0);
        }
      }

      if (skipping)
      {
        break;
      }
    }

    if (!skipping)
    {
      foreach (Animation curAnim in anims)
      {
        curAnim.Play();
      }
      // The alpha drops by .25 per second, so an alpha of 1 takes about four seconds to clear.
      while (blackness.color.a > 0)
      {
        blackness.color = new Color(.5f, .5f, .5f, blackness.color.a - (Time.deltaTime*.25f));
        yield return true;
      }

      yield return new WaitForSeconds(secsAfterFade);
    }

    playing = false;
    loading.enabled = true;

    // An empty name leaves the current scene loaded.
    if (levelToLoadAtEnd != "")
    {
      Application.LoadLevel(levelToLoadAtEnd);
    }
  }
}

[System.Serializable]
public class Frame
{
  public Texture2D backgroundImage;
  public Vector3 startPositionOffset;
  public Vector3 endPositionOffset;
  public float startZoom;
  public float endZoom;
  /// <summary>
  /// fadeTime is used for both the fade-in and the fade-out.
  /// </summary>
  public float fadeTime = 1f;
  public float displayTime = 4f;
  public bool startCoroutine;
  [DontLocalize] public string coroutine;
}
