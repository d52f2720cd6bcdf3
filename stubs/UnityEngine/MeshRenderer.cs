// Stand-in for the Unity engine: MeshRenderer, a Renderer for a mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
