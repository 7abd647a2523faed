/*
 * Turns the hour hand from TimeManager.TimeOfDay in seconds at 720 degrees per day (two turns), so
 * noon (43200) gives 360. Shows the sun face strictly between 06:00 and 18:00 and the moon face
 * otherwise.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ClockHands")]
public class ClockHands : MonoBehaviour {
	
	public Transform hourHand;
	public Material sunMat;
	public Material moonMat;
	public MeshRenderer clockface;
	
	protected void Update() {
		if (!hourHand || !sunMat || !moonMat || !clockface) {
			return;
		}
		float time = TimeManager.TimeOfDay;
		float rot = time / 24 / 60 / 60 * 720;
		if (time > 6 * 60 * 60 && time < 18 * 60 * 60) {
			clockface.material = sunMat;
		} else {
			clockface.material = moonMat;
		}
		hourHand.transform.eulerAngles = Vector3.up * rot;
	}
}
