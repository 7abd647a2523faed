/*
 * Spawns firework copies at random spots and starts each one's GUIAnimation after a random delay.
 * CreateShow plays the sound once, then for each copy sets a random scale, stops its animation and
 * stores its delay; FixedUpdate plays the animation when the frame count reaches that delay.
 */
using UnityEngine;

[RequireComponent(typeof(GUIAnimation))]
public class Fireworks : MonoBehaviour {
    public static Object firework;
    public static AudioClip sound;
    private int frame;
    private int framesToWait;
    
	void FixedUpdate () {
        // The post-increment compares the count from before the increment, so with framesToWait 0
        // the first fixed step plays the animation; later steps are past the value and never play
        // it again.
        if (frame++ == framesToWait) {
            GUIAnimation a = GetComponent("GUIAnimation") as GUIAnimation;
            a.Play();
        }
	}

    public static void CreateShow(int numberOfFireworks) {
        Audio.PlayClipAtPoint(sound, Vector3.zero);
        for (int i = 0; i < numberOfFireworks; i++) {
            Vector3 position = new Vector3(Random.Range(0f, 1f), Random.Range(0f,1f));
            if (!firework) {
                Debug.Log("Wanted to do a fireworks show but my firework is " + firework, firework);
                return;
            }
            GameObject fireworkObject = Instantiate(firework, position, Quaternion.identity) as GameObject;
            float s = Random.Range(1,10);
            fireworkObject.transform.localScale = new Vector3(s,s,1);
            Fireworks fw = fireworkObject.GetComponent("Fireworks") as Fireworks;
            fw.framesToWait = Random.Range(0, 120);
            GUIAnimation fireworkAnimation = fireworkObject.GetComponent("GUIAnimation") as GUIAnimation;
            fireworkAnimation.Stop();
        }
    }
}
