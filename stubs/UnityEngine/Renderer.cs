// Stand-in for the Unity engine: Renderer, which draws nothing but keeps its material; its bounds are a unit box.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        public Material material => _material ?? (_material = new Material());

        // Centred on the object's position.
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
    }
}
