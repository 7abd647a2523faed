using UnityEngine;

///<summary>
/// Add this to the funeralgoer prefab.
///</summary>
[AddComponentMenu("Enemies/Funeralgoer Detector")]
public class FuneralgoerDetector : MonoBehaviour {
	
	#region MonoBehavior
	
	/// <summary>
	/// Calls the SawZombie() method of the funeralgoer's funeral when a funeralgoer comes into close proximity.
	/// </summary>
	protected void OnTriggerEnter(Collider other) {	
		Funeralgoer funeralgoer = (Funeralgoer) other.GetComponent(typeof(Funeralgoer));
		// Both the component and its funeral must exist; a funeralgoer without a funeral is
		// ignored.
		if(funeralgoer && funeralgoer.funeral) {
			funeralgoer.funeral.SawZombie();
		}
	}
	
	#endregion
}
