// Stand-in for the Unity engine: Collider; on its own a unit box at its object's position.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.one);
    }
}
