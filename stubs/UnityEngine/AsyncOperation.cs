// Stand-in for the Unity engine: AsyncOperation, a level load or unload finishing over frames.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string _level;
        internal int _readyFrame;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        // While false, a level load holds at progress 0.9 and isDone stays false.
        public bool allowSceneActivation { get; set; } = true;
    }
}
