/*
 * Replaces the GUIText's text with its translation once, at Start.
 */
using UnityEngine;

[AddComponentMenu("Localization/LocalizeGUIText")]
public class LocalizeGUIText : MonoBehaviour {
	
	protected void Start() {
		guiText.text = Localization.Translate(guiText.text);
	}	
}
