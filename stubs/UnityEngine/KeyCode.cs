// Stand-in for the Unity engine: KeyCode, with the engine's own values for the keys kept here.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
