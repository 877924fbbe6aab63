// Stand-in for Unity's UnityEngine.ParticleSystem (no Unity here): no particles ever live; play state is kept.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        int m_MaxParticles = 1000;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }

        /// <summary>
        /// This always returns 0 and leaves the array untouched; Unity copies the live particles
        /// and returns their count.
        /// </summary>
        public int GetParticles(Particle[] particles) => 0;
        public void SetParticles(Particle[] particles, int size) { }

        public struct Particle
        {
            public Vector3 position { get; set; }
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }

            public int maxParticles
            {
                get { return m_System.m_MaxParticles; }
                set { m_System.m_MaxParticles = value; }
            }
        }
    }
}
