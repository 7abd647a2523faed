// Stand-in for Unity's legacy ParticleEmitter and Particle: holds particles; no automatic emission or simulation.
namespace UnityEngine {
	public struct Particle {
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
		public float size;
		public Color color;
	}

	public class ParticleEmitter : Component {
		Particle[] parts = new Particle[0];

		public bool emit { get; set; } = true;
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public float minEnergy { get; set; } = 1f;
		public float maxEnergy { get; set; } = 1f;

		public Particle[] particles {
			get { return (Particle[])parts.Clone(); }
			set { parts = (Particle[])value.Clone(); }
		}

		public int particleCount {
			get { return parts.Length; }
		}

		public void Emit() {
			Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission)));
		}

		public void Emit(int count) {
			Particle[] p = new Particle[parts.Length + count];
			parts.CopyTo(p, 0);
			for (int i = parts.Length; i < p.Length; i++) {
				// New particles take maxEnergy and zero velocity, size and color; Unity picks
				// energy between minEnergy and maxEnergy.
				p[i].position = transform.position;
				p[i].energy = maxEnergy;
			}
			parts = p;
		}

		public void ClearParticles() {
			parts = new Particle[0];
		}
	}
}
