/*
 * Keeps a set number of particles drifting at their own velocities inside a box centred on the
 * object, wrapping any that leave to the opposite side, and writes the array back to the emitter
 * every frame, in play mode or not.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleEmitter))]
[AddComponentMenu("Particles/Particle Volume Animator")]
public partial class ParticleVolumeAnimator : MonoBehaviour
{
	public Vector3 size = 10*Vector3.one;
	public float particleMinSize = 0.02f;
	public float particleMaxSize = 0.05f;
	public int particleCount = 100;

	public Vector3 initialVelocity;
	public Vector3 randomInitialVelocity;
	public static float realDeltaTime;
	private static System.DateTime lastDate;
	
	
	private Bounds bounds;
	private Particle[] particles;

	public void SetParticleCount (int newCount)
	{
		// Keeps the first min(old, new) particles and fills the rest with new random ones; the
		// copy reads particles up to particleCount, so that field must not exceed the current
		// array length.
		Particle[] newParts = new Particle[newCount];
		int i = 0;

		// copy old particles over
		for (; i < particleCount && i < newCount; ++i) {
			newParts[i] = particles[i];
		}

		// add new ones
		for (; i < newCount; ++i) {
			newParts[i] = MakeNewParticle();
		}

		particleCount = newCount;
		particles = newParts;
	}
	
	void Update ()
	{
		// in case player set the count after inspiration
		if (particles == null || particles.Length != particleCount)
		{
			// Awake is called again to rebuild when the array no longer matches particleCount.
			Awake();
		}
		if (!Application.isPlaying) {
			System.DateTime newDate = System.DateTime.Now;
			// Outside play mode the frame time comes from the clock's millisecond field alone,
			// adding 1000 when it wraps: 950 then 30 gives 80 ms, and gaps over a second are read
			// modulo one second.
			int mils = newDate.Millisecond - lastDate.Millisecond;
			if (mils < 0) mils += 1000;
			realDeltaTime = (float)mils / 1000;
			lastDate = newDate;
		}
		
		bounds.center = transform.position;
		for (int i = 0; i < particleCount; i++)
		{
			particles[i].position = WrapToBounds(particles[i].position + particles[i].velocity * (Application.isPlaying ? Time.deltaTime : realDeltaTime));
		}
		particleEmitter.particles = particles;
	}

	Particle MakeNewParticle()
	{
		return new Particle
		{
			position = RandomInBounds(),
			energy = 10,
			velocity = initialVelocity + Vector3.Scale(Randomx.insideUnitCube * 2, randomInitialVelocity),
			size = particleMinSize + (particleMaxSize - particleMinSize) * Random.value,
			color = Color.white
		};
	}
	
	Vector3 WrapToBounds( Vector3 position )
	{
		for (int i=0 ; i<3 ; ++i) 
		{
			// Each axis shifts by one box size, so a point just past one face reappears just
			// inside the opposite face.
			if (position[i]<bounds.min[i]) position[i]+=bounds.size[i];
			if (position[i]>bounds.max[i]) position[i]-=bounds.size[i];
		}
		return position;
	}
	
	Vector3 RandomInBounds()
	{
		return Vector3.Scale(bounds.size, Randomx.insideUnitCube) + bounds.center;
	}

	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(transform.position, size);
	}
}
