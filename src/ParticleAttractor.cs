/*
 * Moves each emitter particle toward a target transform at constant speed every frame, and drops
 * those within killDistance by zeroing their energy and rebuilding the array without them.
 */
using UnityEngine;

[RequireComponent ( typeof ( ParticleEmitter ) )]
[AddComponentMenu("Effects/Particle Attractor")]
public class ParticleAttractor : MonoBehaviour
{
	public Transform target;
	
	public float speed = 1;
	public float killDistance = 0.1F;
	
	void Update ()
	{	
		if ( ! target || ! particleEmitter )
			return;
	
		Particle[] particles = particleEmitter.particles;
		
		int particlesRemaining = 0;
		
		for (int i = 0; i < particles.Length; ++i)
		{
			Vector3 delta = target.position - particles[i].position;
			float distance = delta.magnitude;
			
			if ( distance > killDistance )
			{
				// Dividing delta by its length makes the step speed * deltaTime whatever the
				// distance.
				particles[i].position += (Time.deltaTime * speed / distance * delta); 
				particlesRemaining++;
			}
			else
			{
				particles[ i ].energy = 0;
			}
		}
		
		Particle[] newParticles = new Particle[ particlesRemaining ];
	
		// copy old particles over
	
		for ( int i = 0, j = 0; i < particles.Length; i++ )
		{
			if ( particles[i].energy > 0 )
			{
				newParticles[ j ] = particles[ i ];
				j++;
			}
		}
			
		particleEmitter.particles = newParticles;
	}
}
