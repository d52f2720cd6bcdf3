// Stand-in for the Unity engine: AudioListener, with the global pause and volume.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        // Pauses every AudioSource whose ignoreListenerPause is false.
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}
