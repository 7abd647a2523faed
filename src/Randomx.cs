using UnityEngine;

public static class Randomx {
	public static int Index(int length) {
		return Random.Range(0, length);
	}

	public static int Index<T>(T[] array) {
		return Index(array.Length);
	}

	/// <summary>
	/// A random point in the unit cube centred on the origin.
	/// </summary>
	public static Vector3 insideUnitCube {
		get {
			return new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));
		}
	}
}
