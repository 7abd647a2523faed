using UnityEngine;

public class RotateObject : MonoBehaviour
{
	// rotation rate in degrees per second
	
	public float rotationRate = 3.0f;
	
	void Update ()
	{
		// Spins about the local Y axis at rotationRate degrees per second, independent of frame
		// rate.
		transform.Rotate(new Vector3 ( 0, rotationRate * Time.deltaTime, 0 ) );
	}
}
