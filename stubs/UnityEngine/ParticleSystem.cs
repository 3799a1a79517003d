// Stand-in for UnityEngine.ParticleSystem (Unity 4 engine): draws nothing, but its particles are
// really emitted and aged (nothing reads where they fly, so they do not move). The system catches
// up with the game clock whenever it is read or changed, instead of every frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class ParticleSystem : Component {
        public struct Particle {
            public float lifetime;   // seconds left
            public Color32 color;
        }

        const float step = 1f / 30f;

        public float emissionRate = 10f;
        public float startLifetime = 5f;
        public float startSpeed = 5f;
        public float startSize = 1f;
        public float gravityModifier;
        public int maxParticles = 1000;
        // Unity plays a new system (or a clone) at once (Play On Awake), with no particles yet.
        [NonSerialized] bool playing = true;
        [NonSerialized] List<Particle> particles = new List<Particle>();
        [NonSerialized] float lastTime = Time.time;
        [NonSerialized] float emitDebt;

        public bool isPlaying { get { return playing; } }

        public int particleCount {
            get {
                CatchUp();
                return particles.Count;
            }
        }

        public void Play() {
            CatchUp();
            playing = true;
        }

        // Emission stops; the living particles live on.
        public void Stop() {
            CatchUp();
            playing = false;
        }

        public void Clear() {
            CatchUp();
            particles.Clear();
        }

        // Starts again from nothing, runs t seconds at once, and leaves the system paused.
        public void Simulate(float t) {
            CatchUp();
            particles.Clear();
            emitDebt = 0f;
            playing = true;
            Advance(t);
            playing = false;
        }

        public int GetParticles(Particle[] array) {
            CatchUp();
            int n = Mathf.Min(array.Length, particles.Count);
            particles.CopyTo(0, array, 0, n);
            return n;
        }

        public void SetParticles(Particle[] array, int size) {
            CatchUp();
            particles.Clear();
            for (int i = 0; i < size; i++) {
                particles.Add(array[i]);
            }
        }

        void CatchUp() {
            float now = Time.time;
            float dt = now - lastTime;
            lastTime = now;
            if (dt > startLifetime) {
                // A long gap: whatever lived has died, and only the last lifetime's births remain.
                float longest = 0f;
                foreach (Particle p in particles) {
                    longest = Mathf.Max(longest, p.lifetime);
                }
                if (dt > longest) {
                    particles.Clear();
                    dt = startLifetime;
                }
            }
            if (dt > 0f) {
                Advance(dt);
            }
        }

        void Advance(float dt) {
            for (float done = 0f; done < dt; done += step) {
                float h = Mathf.Min(step, dt - done);
                for (int i = particles.Count - 1; i >= 0; i--) {
                    Particle p = particles[i];
                    p.lifetime -= h;
                    if (p.lifetime <= 0f) {
                        particles.RemoveAt(i);
                    } else {
                        particles[i] = p;
                    }
                }
                if (!playing) {
                    continue;
                }
                emitDebt += emissionRate * h;
                for (; emitDebt >= 1f; emitDebt -= 1f) {
                    if (particles.Count < maxParticles) {
                        Particle p = new Particle();
                        p.lifetime = startLifetime;
                        particles.Add(p);
                    }
                }
            }
        }
    }
}
