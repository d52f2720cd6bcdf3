// Stand-in for the Unity engine: Collision, what OnCollisionEnter receives; the host makes one to send.
namespace UnityEngine
{
    public class Collision
    {
        // other: the object that was hit.
        public Collision(GameObject other, Vector3 relativeVelocity)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
            rigidbody = other.GetComponent<Rigidbody>();
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public Transform transform => gameObject.transform;
        public Vector3 relativeVelocity { get; }
    }
}
