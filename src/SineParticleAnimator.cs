using UnityEngine;

/// <summary>
/// Gives particles a shimmering effect, so they slowly and shortly flow into the wind-like shape of a sine wave.
/// </summary>
[AddComponentMenu("Effects/SineParticleAnimator")]
[RequireComponent(typeof(ParticleEmitter))]
public class SineParticleAnimator : MonoBehaviour
{
    public Vector2 scale;
    public Vector2 frequency;
    public Vector2 offset;

    protected void LateUpdate()
    {
        if (!particleEmitter)
            return;

        Particle[] particles = particleEmitter.particles;
        for (int i = 0; i < particles.Length; i++)
        {
            Vector3 position = particles[i].position;
            // Displacement is scaled by deltaTime so drift speed does not depend on frame rate;
            // both axes are driven by the particle's z position.
            position.x += Mathf.Sin(position.z * frequency.x + offset.x) * scale.x * Time.deltaTime;
            position.y += Mathf.Sin(position.z * frequency.y + offset.y) * scale.y * Time.deltaTime;
            particles[i].position = position;
        }
        // Particles are a copied array, so changes take effect only after assigning it back.
        particleEmitter.particles = particles;
    }
}
