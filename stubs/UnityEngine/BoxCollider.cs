// Stand-in for the Unity engine: BoxCollider, an axis-aligned box at the object's position.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds => new Bounds(transform.position, size);
    }
}
