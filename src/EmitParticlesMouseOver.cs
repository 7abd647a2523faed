/*
 * Title-screen click-to-continue object. Hovering sets the main emitter to the hover rate. A left
 * click after unskippableTime stops that emitter, bursts every click emitter, sends the menu to
 * profile creation if no profile exists or to profile choice otherwise, and deactivates this
 * object.
 */
using UnityEngine;

[AddComponentMenu("Interface/EmitParticlesMouseOver")]
public class EmitParticlesMouseOver : MonoBehaviour {
	
	public ParticleEmitter emitter;
	public float mouseOverEmission;
	public float mouseOffEmission;
	public TitleMenu menu;
	public ParticleEmitter[] clickEmitters = new ParticleEmitter[2];
	
	public float unskippableTime = 13f;

	
	/// <summary>
	/// Starts at the hover rate, as if the cursor were already over the object.
	/// </summary>
	protected void Awake() {
		OnMouseEnter();
	}
	
	protected void OnMouseEnter() {
		if (emitter) {
			emitter.maxEmission = mouseOverEmission;
			emitter.minEmission = mouseOverEmission;
		}
	}
	
	protected void OnMouseExit() {
		if (emitter) {
			emitter.maxEmission = mouseOffEmission;
			emitter.minEmission = mouseOffEmission;
		}
	}
	
	protected void Update() {
		// Time.time counts from game start, so clicks are ignored for the first 13 seconds by
		// default.
		if (Time.time < unskippableTime) {
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			if (emitter) {
				emitter.emit = false;
			}
			foreach (ParticleEmitter pe in clickEmitters) {
				if (pe) {
					pe.Emit();
				}
			}
			if (menu) {
				if (Profile.NoneExist()) {
					menu.SwitchToMode(MenuMode.EnterProfileName);
				} else {
					menu.SwitchToMode(MenuMode.ChooseProfile);
				}
			}
			this.gameObject.active = false;
		}
	}
}
