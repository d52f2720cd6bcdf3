// Stand-in for the Unity engine: ParticleSystem, which counts what it is told to emit (no particles move).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        // Every particle emitted so far, by Emit.
        public int particleCount { get; private set; }
        public void Emit(int count) { particleCount += count; }

        public void Play(bool withChildren = true)
        {
            SetPlaying(transform, true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(transform, false, withChildren);
        }

        private static void SetPlaying(Transform t, bool playing, bool withChildren)
        {
            foreach (ParticleSystem system in t.GetComponents(typeof(ParticleSystem)))
                system.isPlaying = playing;
            if (withChildren)
            {
                foreach (var child in t._children)
                    SetPlaying(child, playing, true);
            }
        }
    }
}
