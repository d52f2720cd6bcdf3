// Stand-in for the Unity engine: Texture, an image (its size is not kept).
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
