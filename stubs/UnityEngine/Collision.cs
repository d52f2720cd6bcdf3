// Stand-in for the Unity engine: Collision, what OnCollisionEnter receives; the host makes one to send.
namespace UnityEngine
{
    public class Collision
    {
        // other: the object that was hit.
        public Collision(GameObject other, Vector3 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Vector3 relativeVelocity { get; }
    }
}
