using UnityEngine;
using System.Collections;

public class ParticleAttractor : MonoBehaviour {
    /// <summary>
    /// Static, so starting any instance turns it on and stopping any instance ends the loops of all
    /// instances.
    /// </summary>
    private static bool attractor_on = false;
    public Transform destination;
    public ParticleSystem particles;
    public float startDelaySeconds = 0;


    private Coroutine attraction;

    void Awake() {
        // Replaces any particle system set in the Inspector. If this object has none,
        // StartParticleAttraction(from, to) does nothing.
        particles = GetComponent<ParticleSystem>();
    }

    void OnEnable() {
    }

    void OnDisable() {
    }

    public void StartParticleAttraction(Vector3 from, Vector3 to) {
        if (particles != null) {
            particles.transform.position = from;
            StartParticleAttraction(particles, to);
        }
    }

    private void StartParticleAttraction(ParticleSystem particles, Vector3 to) {
        // Stops the previous loop so two coroutines never move the same particles.
        if (attraction != null) {
            StopCoroutine(attraction);
        }
        attractor_on = true;
        attraction = StartCoroutine(particleAttractionCoroutine(particles, to));
    }

    private IEnumerator particleAttractionCoroutine(ParticleSystem particles, Vector3 target) {
        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[particles.main.maxParticles];
        yield return new WaitForSeconds(startDelaySeconds);
        particles.Play();
        while (attractor_on) {
            yield return new WaitForEndOfFrame();

            // Make sure that the current size of particles is the same as the number of particles in the particle system
            if (m_Particles == null || m_Particles.Length < particles.main.maxParticles)
                m_Particles = new ParticleSystem.Particle[particles.main.maxParticles];

            // Declare a variable with the number of particles that are alive in the system at the moment and stick them in the m_Particles array
            int numParticlesAlive = particles.GetParticles(m_Particles);

            // Change the position of each alive particle towards the target position
            for (int i = 0; i < numParticlesAlive; i++) {
                // Each frame moves a particle at most 25 × Time.fixedDeltaTime units, for example
                // 0.5 with a 0.02 s fixed step.
                m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, target, Time.fixedDeltaTime * 25);
            }
            particles.SetParticles(m_Particles, numParticlesAlive);
        }
        particles.Stop();
    }

    public void StopParticleAttraction(ParticleSystem particles) {
        // The loop ends at its next check after the current frame, and then the system is stopped.
        attractor_on = false;
    }
}
