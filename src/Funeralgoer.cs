using UnityEngine;

public class Funeralgoer : MonoBehaviour {
	public Funeral funeral;
}
