/*
 * Moves the camera from its pose at Awake toward dollyToThisPoint, and blends the field of view
 * toward zoomToThisAngle. Each has its own duration and a SmoothStep01 easing, driven by time
 * summed in FixedUpdate.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class DollyZoom : MonoBehaviour {
	
	public Transform dollyToThisPoint;
	public float dollyOverSeconds;
	public float zoomToThisAngle;
	public float zoomOverSeconds;
	
	private Vector3 initialPosition;
	private Quaternion initialRotation;
	private float initialZoom;
	
	private float elapsed;
	
	void Awake() {
		initialPosition = this.transform.position;
		initialRotation = this.transform.rotation;
		initialZoom = this.camera.fieldOfView;
	}
	
	void FixedUpdate() {
		elapsed += Time.fixedDeltaTime;
		// Progress is elapsed over duration, so 1 s into a 4 s dolly feeds 0.25 to the easing. The
		// start pose is fixed, but the target is read every step, so a moving target is followed.
		this.camera.transform.position = Vector3.Lerp(initialPosition, dollyToThisPoint.position, Mathfx.SmoothStep01(elapsed / dollyOverSeconds));
		this.camera.transform.rotation = Quaternion.Slerp(initialRotation, dollyToThisPoint.rotation, Mathfx.SmoothStep01(elapsed / dollyOverSeconds));
		this.camera.fieldOfView = Mathf.Lerp(initialZoom, zoomToThisAngle, Mathfx.SmoothStep01(elapsed / zoomOverSeconds));
	}
}
