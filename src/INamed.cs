/*
 * Gives the icon, full name and description of something shown by name.
 */
using UnityEngine;

public interface INamed {
	Texture2D Icon { get; }
	string FullName { get; }
	string Description { get; }
}
