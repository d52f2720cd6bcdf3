// Stand-in for the Unity engine: ScriptableObject, a data asset outside any scene.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
