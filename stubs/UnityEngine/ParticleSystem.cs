// Stand-in for the Unity engine: ParticleSystem, which counts what it is told to emit (no particles move).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        // Every particle emitted so far, by Emit.
        public int particleCount { get; private set; }
        public void Emit(int count) { particleCount += count; }

        // The callers always include the children.
        public void Play(bool withChildren)
        {
            SetPlaying(transform, true);
        }

        public void Stop(bool withChildren)
        {
            SetPlaying(transform, false);
        }

        private static void SetPlaying(Transform t, bool playing)
        {
            foreach (ParticleSystem system in t.GetComponents(typeof(ParticleSystem)))
                system.isPlaying = playing;
            foreach (var child in t._children)
                SetPlaying(child, playing);
        }
    }
}
