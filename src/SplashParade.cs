/*
 * Loads numbered JPEG splash images from a Splash folder under the data path into the GUI
 * textures. It then times the black-screen fade, and the start button's lock, to the number of
 * images found.
 */
using UnityEngine;

public class SplashParade : MonoBehaviour {
	public GUITexture[] splashGUITex;
	private Texture2D[] loadedTextures;
	
	public FadeAlpha blackScreenFader;
	public FadeAlphaText copyright;
	public EmitParticlesMouseOver startButton;
	public bool skip;
	
	public float secondsPerSplash = 3f;
	
	void Awake () {
		
		int numSplashes = 0;
		loadedTextures = new Texture2D[splashGUITex.Length];
		for (int i = 0; i < splashGUITex.Length; i++) {
			string path = Application.dataPath + "/Splash/" + i + ".jpg";
			WWW imageLoader = new WWW ("file://" + path);
			do {} while (!imageLoader.isDone);
			if (imageLoader.error == null) {
				Debug.Log("Loaded: " + path);
				Texture2D tex = imageLoader.texture;
				// Found images are packed from the front. With only files 0 and 2 present, slots 0
				// and 1 get them and the later slots keep their old textures.
				loadedTextures[numSplashes] = tex;
				splashGUITex[numSplashes].texture = tex;
				numSplashes++;
			}
			else {
				Debug.Log("Doesn't exist: " + path);
			}
		}
		
		//set the timing based off of how long we have user splashes for.
		blackScreenFader.alphaTimes[0].startTime = 1 + numSplashes * secondsPerSplash;
		blackScreenFader.alphaTimes[0].endTime = blackScreenFader.alphaTimes[0].startTime + 3;
		
		if (!skip) {
			startButton.unskippableTime = blackScreenFader.alphaTimes[0].startTime;
		}
	}
	
	void OnDisable () {
		foreach (Texture2D tex in loadedTextures) {
			Destroy(tex);
		}
	}
}
