/*
 * On Awake, sets a box of the given size centred on the object and fills particleCount particles
 * from MakeNewParticle.
 */
using UnityEngine;

public partial class ParticleVolumeAnimator {
	void Awake() {
		bounds = new Bounds(transform.position, size);
		particles = new Particle[particleCount];
		for (int i = 0; i < particleCount; i++) {
			particles[i] = MakeNewParticle();
		}
	}
}
