/*
 * Blends a character's idle, walk and run clips from its MoveController speed, and plays special
 * clips on request. The current MovementMode names the clip set, and switching modes rebuilds the
 * layers and weights. Special clips sit on layer 0 above the movement layers. Play runs as a
 * coroutine, pushing an ANIMATING interface state for the clip's run time and popping it
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Character Animation")]
public class CharacterAnimation:MonoBehaviour
{
	public float speedSmoothing = 8;

	public Animation anims;
	public bool setsInterfaceState = true;
	public AudioSource audiosource;
	public MovementMode[] movementModes;
	int currentMode;

	/// <summary>
	/// Maps each special clip to its settings; it is filled once, and a clip listed twice makes Add
	/// throw.
	/// </summary>
	Dictionary<AnimationClip, AnimationBehaviour> behaviours = new Dictionary<AnimationClip, AnimationBehaviour>();

	float smoothedSpeed;

	float currentLean;
	float	smoothedLean;

	public MoveController controller;

	AnimationState idle;
	AnimationState walk;
	AnimationState run;

	public AnimationBehaviour[] specialAnimations;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		InitMovementMode();
		InitSpecialAnimations();
	}

	void InitMovementMode()
	{
		if(!anims) {
			return;
		}
		
		// include moving clips
		anims.Stop();
		anims.wrapMode = WrapMode.Loop;
		// Clips are looked up by name in the Animation component; if any is missing, the method
		// returns before setting layers.
		idle = anims[movementModes[currentMode].idleClip.name];
		walk = anims[movementModes[currentMode].walkClip.name];
		run = anims[movementModes[currentMode].runClip.name];

		if(!idle || !walk || !run) {
			return;
		}
		
		// layers and weights
		idle.layer = -2;
		walk.layer = -1;
		run.layer = -1;
		anims.SyncLayer(-1);
		idle.enabled = true;
		walk.enabled = true;
		run.enabled = true;
		idle.weight = 1.0f;
		walk.weight = 0f;
		run.weight = 0f;
	}

	void InitSpecialAnimations()
	{
		if(specialAnimations == null) {
			return;
		}

		foreach(AnimationBehaviour behaviour in specialAnimations) {
			AnimationState state = anims[behaviour.clip.name];
			state.layer = 0;
			state.weight = 0;
			state.wrapMode = behaviour.wrapMode;
			behaviours.Add(behaviour.clip, behaviour);
		}
	}

	public void SetMovementMode(int index) {
		currentMode = index;
		InitMovementMode();
	}
	public void SetMovementMode(string name) {
		if(movementModes == null) {
			return;
		}
		bool changed = false;
		for(int i = 0;i < movementModes.Length;i++) {
			if(movementModes[i].name == name) {
				changed = true;
				currentMode = i;
			}
		}
		if(!changed) {
			Debug.Log("MovementMode "+name+" not found.");
			return;
		}
		InitMovementMode();
	}

	//used by outside sources
	public IEnumerator Play(AnimationClip clip)
	{
		if(!behaviours.ContainsKey(clip)) {
			Debug.LogError("clip "+clip.name+" is not a valid specialAnimation on "+transform.name);
			yield break;
		}

		AnimationBehaviour behaviour = behaviours[clip];
		if(behaviour.sound) {
			StartCoroutine(PlaySound(behaviour.soundDelay, behaviour.sound, behaviour.volume));
		}
		// A non-looping clip runs for its own length; a looping one runs for loopingTime seconds
		// and is then stopped.
		if(behaviour.wrapMode != WrapMode.Loop) {
			if(setsInterfaceState) {
				InterfaceStates.SetAndPush(InterfaceState.ANIMATING);
			}
			anims.Play(clip.name);
			yield return new WaitForSeconds(clip.length);
			anims.Stop(clip.name);
			if(setsInterfaceState) {
				InterfaceStates.Pop();
			}
		}
		else {
			if(setsInterfaceState) {
				InterfaceStates.SetAndPush(InterfaceState.ANIMATING);
			}
			anims.Play(clip.name);
			yield return new WaitForSeconds(behaviour.loopingTime);
			anims.Stop(clip.name);
			if(setsInterfaceState) {
				InterfaceStates.Pop();
			}
		}
	}

	IEnumerator PlaySound(float delay, AudioClip clip, float volume)
	{
		if(!clip) {
			yield break;
		}
		yield return new WaitForSeconds(delay);
		audiosource.PlayOneShot(clip, volume);
	}

	void Update()
	{
		if(!controller || movementModes == null) {
			return;
		}

		// Smooth the speed based on the current target direction
		smoothedSpeed = Mathf.Lerp(smoothedSpeed, controller.CurrentSpeed, Time.deltaTime * speedSmoothing);

		// Blend between idle,walk,run according to speed
		float blendWeight = Mathf.InverseLerp(movementModes[currentMode].walkSpeed, movementModes[currentMode].runSpeed, Mathf.Abs(smoothedSpeed));

		// blendWeight goes from 0 at walkSpeed to 1 at runSpeed, clamped: with walk 2, run 6 and
		// speed 4 it is 0.5, so walk and run each get half the total. Clip speeds scale as the
		// smoothed speed divided by each clip's speed.
		run.speed = smoothedSpeed / movementModes[currentMode].runSpeed;
		walk.speed = smoothedSpeed / movementModes[currentMode].walkSpeed;
		// Below idleThreshold the moving clips fade at 5 weight per second, so idle on the lower
		// layer shows through.
		if(Mathf.Abs(smoothedSpeed) < movementModes[currentMode].idleThreshold) {
			run.weight -= Time.deltaTime * 5f;
			walk.weight -= Time.deltaTime * 5f;
		}
		else {
			// Otherwise the combined moving weight rises by 12 per second, capped at 1, and is
			// split by blendWeight.
			float total = run.weight + walk.weight;
			total += Time.deltaTime * 12;
			total = Mathf.Clamp01(total);
			run.weight = blendWeight * total;
			walk.weight = (1.0f-blendWeight) * total;
		}
	}
}

/// <summary>
/// One set of idle, walk and run clips, with the speeds that blend between them.
/// </summary>
[System.Serializable]
public class MovementMode
{
	[DontLocalize]
	public string name;
	public AnimationClip idleClip;
	public AnimationClip walkClip;
	public AnimationClip runClip;
	public float walkSpeed;
	public float runSpeed;
	public float idleThreshold;
}

[System.Serializable]
public class AnimationBehaviour
{
	public AnimationClip clip;
	public WrapMode wrapMode = WrapMode.Once;
	public float loopingTime;
	public AudioClip sound;
	public float soundDelay;
	public float volume = 1.0f;
}
