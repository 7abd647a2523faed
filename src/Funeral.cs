using UnityEngine;
using System.Collections.Generic;

public class Funeral : MonoBehaviour {
	public static Funeral DoFuneral(CarController car, Job job) {
		return null;
	}

	public static List<Square> ValidSquares(Grave grave, IntVector2 from) {
		return new List<Square>();
	}

	public void SawZombie() {
	}
}
