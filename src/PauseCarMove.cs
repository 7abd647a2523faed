/*
 * Trigger on a car that halts it while any collider tagged Player is inside, counting enters
 * against exits.
 */
using UnityEngine;

[AddComponentMenu("Scripts/PauseCarMove")]
public class PauseCarMove:MonoBehaviour
{
	public CarController parentCarController;

	int count = 0;

	void OnTriggerEnter (Collider other)
	{
		if(!parentCarController) {
			return;
		}
		if(other.tag == "Player") {
			if(++count > 0) {
				parentCarController.SetObstructed(true);
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(!parentCarController) {
			return;
		}
		if(other.tag == "Player") {
			if(--count <= 0) {
				parentCarController.SetObstructed(false);
			}
		}
	}

	/// <summary>
	/// Resetting the count on enable and disable drops any count left when the trigger is switched
	/// off with a player inside.
	/// </summary>
	void OnEnable()
	{
		count = 0;
	}
	void OnDisable()
	{
		count = 0;
	}
}
