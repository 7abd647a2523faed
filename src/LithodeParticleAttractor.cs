/*
 * Pulls the emitter's particles in two stages each frame: first toward the lithode collector,
 * then, once a particle reaches or overshoots it, toward a point in front of the camera under a
 * screen position, where it is removed and counted through Player.AddLithode. A bool array,
 * indexed like the particle array, records which stage each particle is in, and both arrays are
 * rebuilt together after each pass.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleEmitter))]
public class LithodeParticleAttractor : MonoBehaviour
{
	bool[] hasPassedPlayer;
	
	public Vector3 screenPointOfLithodeStorage;
	public float speed = 1;
	public float turnDistance = 4;
	public float killDistance = 0.1F;
	public float lithodeStorageDistance = 6;
	public float spread = 0.08F;
	
	void Update ()
	{
		Vector3 target = Player.lithodeCollector.transform.position;
		
		Ray lithodeStoreRay = Camera.mainCamera.ScreenPointToRay ( screenPointOfLithodeStorage );
		Vector3 backupTarget = lithodeStoreRay.GetPoint ( lithodeStorageDistance );
		
		Particle[] particles = particleEmitter.particles;
		
		// Sized on first use and grown when particles were emitted since the last frame, the new ones
		// unflagged; later frames shrink it in step with the particle array below.
		if ( hasPassedPlayer == null || hasPassedPlayer.Length < particles.Length )
		{
			System.Array.Resize ( ref hasPassedPlayer, particles.Length );
		}
		
		int particlesRemaining = 0;
		
		for (int i = 0; i < particles.Length; ++i)
		{
			Vector3 realTarget = hasPassedPlayer[ i ] ? backupTarget : target;
			
			Vector3 delta = realTarget - particles[i].position;
			// The magnitude is inflated by 1 + i * spread, so the step below moves speed *
			// deltaTime / (1 + i * spread); with spread 0.08, particle 10 moves at 1/1.8 of the
			// speed, which staggers the stream. The inflated value is also what the thresholds are
			// checked against.
			float distance = ( delta.magnitude * (1 + i * spread) );
			
			particles[i].position += (Time.deltaTime * speed / distance * delta); 
		
			// A negative dot product means this frame's step carried the particle past its target.
			bool reachedTarget = ( distance < ( hasPassedPlayer[ i ] ? killDistance : turnDistance ) ) || 
			    	     Vector3.Dot ( realTarget - particles[i].position, delta ) < 0;
			
			if ( ! reachedTarget )
			{
				particlesRemaining++;
			}
			else
			{
				if ( hasPassedPlayer[ i ] )
				{
	
					particles[ i ].energy = 0;
					
					Player.AddLithode ( 1, true );
				}
				else
				{
					hasPassedPlayer[ i ] = true;
					
					particlesRemaining++;
				}
			}
		}
		
		Particle[] newParticles = new Particle[ particlesRemaining ];
	
		// copy old particles over
		bool[] newHasHitPlayerArray = new bool[ particlesRemaining ];
		
		for ( int i = 0, j = 0; i < particles.Length; i++ )
		{
			if ( particles[i].energy > 0 )
			{
				newParticles[ j ] = particles[ i ];
				newHasHitPlayerArray[ j ] = hasPassedPlayer[ i ];
				
				j++;
			}
		}
			
		particleEmitter.particles = newParticles;
		hasPassedPlayer = newHasHitPlayerArray;
	}
}
