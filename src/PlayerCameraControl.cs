using UnityEngine;
using System.Collections;

// A camera pan, added to the main camera for its run: the camera glides to a viewing location, shows a graphic
// there for some seconds, glides back and the pan removes itself.
public class PlayerCameraControl : MonoBehaviour {
	Vector3 location;
	float seconds;
	Texture graphic;
	Vector2 graphicOffset;
	bool showing;

	public static void BossGraveCameraPan(Vector3 location, float seconds, Texture graphic, Vector2 graphicOffset) {
		PlayerCameraControl pan = Camera.main.gameObject.AddComponent<PlayerCameraControl>();
		pan.location = location;
		pan.seconds = seconds;
		pan.graphic = graphic;
		pan.graphicOffset = graphicOffset;
	}

	IEnumerator Start() {
		Vector3 home = transform.position;
		yield return StartCoroutine(Glide(home, location));
		showing = true;
		yield return new WaitForSeconds(seconds);
		showing = false;
		yield return StartCoroutine(Glide(location, home));
		Destroy(this);
	}

	// Each way takes one second.
	IEnumerator Glide(Vector3 from, Vector3 to) {
		for (float t = 0; t < 1; t += Time.deltaTime) {
			transform.position = Vector3.Lerp(from, to, t);
			yield return null;
		}
		transform.position = to;
	}

	void OnGUI() {
		if (showing) {
			GUI.Label(new Rect(graphicOffset.x, graphicOffset.y, graphic.width, graphic.height), graphic);
		}
	}
}
