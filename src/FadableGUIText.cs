/*
 * Fades a GUIText by lowering the alpha of its font material colour, then deactivates the object.
 * Awake clones both the font and its material, so the fade changes only this text and not others
 * that share the asset.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUIText))]
public class FadableGUIText : MonoBehaviour {
	
	private GUIText guitext;
	private float alpha = 1.0f;
	
	public void Awake() {
		guitext = GetComponent(typeof(GUIText)) as GUIText;
		guitext.font = Instantiate(guitext.font, Vector3.zero, Quaternion.identity) as Font;
		guitext.font.material = new Material(guitext.font.material);
	}
	
	public void TurnOn() {
		alpha = 1.0f;
		if (guitext) {
			guitext.font.material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}
		this.gameObject.active = true;
	}
	
	public void FadeOutOverSeconds(float t) {
		StartCoroutine(FadeOut(t));
	}
	
	IEnumerator FadeOut(float t) {
		while (alpha > 0.0f) {
			// Alpha drops by deltaTime/t each frame; with t=2 at 60 fps that is about 1/120 per
			// frame, so roughly 120 frames.
			alpha -= Time.deltaTime * (1f / t);
			if (guitext) {
				guitext.font.material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			}
			yield return 1;
		}
		// Alpha can end slightly below zero; the object is turned off once the loop sees it at or
		// under 0.
		this.gameObject.active = false;
	}
	
	[ContextMenu("3 second fade")]
	public void FadeOut3() {
		TurnOn();
		FadeOutOverSeconds(3f);
	}
}
