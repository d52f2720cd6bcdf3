// Stand-in for the Unity engine: Renderer, which draws nothing but keeps its material and a box for its bounds.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;
        private Vector3 _size = Vector3.one;

        public bool enabled { get; set; } = true;

        public Material material { get => _material ?? (_material = new Material()); set => _material = value; }
        public Material sharedMaterial { get => material; set => material = value; }

        // Centred on the object's position; only the size of a bounds that is set is kept.
        public Bounds bounds { get => new Bounds(transform.position, _size); set => _size = value.size; }
    }
}
