using UnityEngine;

public class GUIAnimation : MonoBehaviour {
	public void Play() {
	}

	public void Stop() {
	}
}
