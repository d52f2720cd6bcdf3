// Stand-in for the Unity engine: Rigidbody, which keeps its settings and velocity; nothing moves it.
namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }

        // A velocity change (the one mode the scripts use); kinematic bodies ignore forces.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
                velocity += force;
        }
    }
}
