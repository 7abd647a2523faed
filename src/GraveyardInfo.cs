/*
 * Holds one graveyard's fields as plain data, with no logic.
 */
using UnityEngine;

public class GraveyardInfo {
	public string name;
	public int day;
	public int money;
	public float reputation;
	public int diff;
	public Texture screenshot;
}
