/*
 * A MonoBehaviour type with no members and no behaviour of its own.
 */
using UnityEngine;

public class Map : MonoBehaviour {
}
