using UnityEngine;

// A mourner standing at a funeral; a zombie's FuneralgoerDetector tells its funeral when it comes close.
public class Funeralgoer : MonoBehaviour {
	public Funeral funeral;
}
