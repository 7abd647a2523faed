using UnityEngine;

public class BuyMenu : MonoBehaviour {
	public static BuyMenu instance;

	void Awake() {
		if (!instance) {
			instance = this;
		}
	}

	public void Open() {
	}
}
