// Stand-in for the Unity engine: YieldInstruction and the waits a coroutine can yield.
namespace UnityEngine
{
    public class YieldInstruction { }

    // Counts scaled time, so it stalls while Time.timeScale is 0.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
