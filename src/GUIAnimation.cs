using UnityEngine;

// Shows frames on this object's GUITexture in turn, framesPerSecond of them a second. It plays from Awake, as if
// set to play automatically, and the texture shows only while playing: after the last frame it hides.
[RequireComponent(typeof(GUITexture))]
public class GUIAnimation : MonoBehaviour {
	public Texture[] frames;
	public float framesPerSecond = 15;

	float startTime;

	void Awake() {
		Play();
	}

	public void Play() {
		startTime = Time.time;
		enabled = true;
	}

	public void Stop() {
		enabled = false;
		guiTexture.enabled = false;
	}

	void Update() {
		int frame = (int)((Time.time - startTime) * framesPerSecond);
		if (frame >= frames.Length) {
			Stop();
			return;
		}
		guiTexture.texture = frames[frame];
		guiTexture.enabled = true;
	}
}
