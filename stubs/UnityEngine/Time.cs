// Stand-in for the Unity engine: Time, the frame clock that Host.Frame advances.
namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1f;
        private static float _deltaTime;
        private static double _time;
        private static double _fixedTime;
        private static double _levelTime;
        internal static bool _inFixedUpdate;

        // Inside FixedUpdate this is the fixed step, as in the engine.
        public static float deltaTime => _inFixedUpdate ? fixedDeltaTime : _deltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static double timeAsDouble => _time;
        public static float timeSinceLevelLoad => (float)_levelTime;
        public static int frameCount { get; private set; }

        public static float timeScale { get => _timeScale; set => _timeScale = value < 0f ? 0f : value; }

        internal static void BeginFrame(float unscaledDelta)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            _deltaTime = unscaledDelta * _timeScale;
            _time += _deltaTime;
            _levelTime += _deltaTime;
        }

        // True while another fixed step fits into the scaled time that has passed.
        internal static bool NextFixedStep()
        {
            if (_fixedTime + fixedDeltaTime > _time + 1e-6)
                return false;
            _fixedTime += fixedDeltaTime;
            return true;
        }

        internal static void ResetLevelTime() { _levelTime = 0; }
    }
}
