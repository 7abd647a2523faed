using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleEmitter))]
[AddComponentMenu("Effects/Lithode Collector Effect")]
public class LithodeCollectorEffect : MonoBehaviour
{

	public Renderer lithodeCaps;
	public Renderer lithodeCrystal;
	
	public AudioClip soundEffect;
	
	private Vector3 startingPosition;
	private int appearCount;
	
	public float oscillationRate = 1.5f;
	public float oscillationAmplitude = 0.3f;
	public float doneTime = 2.0f;

	protected void Start()
	{
		startingPosition = transform.localPosition;	
	}
	
	protected void Update()
	{
		// Bobs up and down around the local position captured in Start; amplitude is the peak
		// offset either way, so 0.3 gives a swing of 0.6.
		transform.localPosition = startingPosition + (Vector3.up * Mathf.Sin(Time.time * oscillationRate)
		                                              * oscillationAmplitude);}

	public void Appear()
	{
		// for integrity :) (in case different objects use this)
		if ( appearCount++ == 0 )
		{
			lithodeCaps.enabled = true;
		}
	}

	public void GetParticle()
	{
		if ( particleEmitter )
		{
			particleEmitter.Emit ( 1 );
		}
	}

	public void Finish()
	{
		if ( Player.audioSource && soundEffect )
		{
			Player.audioSource.PlayOneShot ( soundEffect );
		}
		// Sound and burst play on every Finish, but the crystal is only hidden once the appear
		// count returns to zero.
		particleEmitter.Emit ( 20 );
		lithodeCrystal.enabled = true;
		StartCoroutine ( WaitAndFinish () );
	}

	IEnumerator WaitAndFinish()
	{
		yield return new WaitForSeconds ( doneTime );
		this.Disappear(); 
	}

	private void Disappear()
	{
		// check if they've been set to null ( usually this will mean the scene is ending and its ok) 
		if ( lithodeCaps == null || lithodeCrystal == null )
		{
			return;
		}
		// for integrity :) ( in case different objects use this)
		if ( --appearCount == 0 )
		{
			lithodeCrystal.enabled = false;
			lithodeCaps.enabled = false;
		}
	}

}
