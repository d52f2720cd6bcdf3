// Stand-in for the Unity engine: Host, the engine's own part (player loop, levels, input, data folder) for example and tests.
using System;

namespace UnityEngine
{
    public static class Host
    {
        // One frame of deltaTime unscaled seconds: a LoadLevel asked between frames; time; input; Start;
        // FixedUpdate steps; Update; coroutines; LateUpdate; OnGUI; WaitForEndOfFrame; deferred destroys;
        // a pending level load; audio clocks; input cleared.
        public static void Frame(float deltaTime = 0.02f)
        {
            Engine.InFrame = true;
            try
            {
                Engine.LoadPending();
                Time.BeginFrame(deltaTime);
                Input.BeginFrame();
                Engine.RunStarts();
                while (Time.NextFixedStep())
                {
                    Time._inFixedUpdate = true;
                    Engine.Broadcast("FixedUpdate");
                    Time._inFixedUpdate = false;
                }
                Engine.Broadcast("Update");
                Coroutine.RunPhase(false);
                Engine.Broadcast("LateUpdate");
                GUI.drawTextureCount = 0;
                Engine.Broadcast("OnGUI");
                Engine.InEndOfFrame = true;
                Coroutine.RunPhase(true);
                Engine.InEndOfFrame = false;
                Engine.FlushDestroys();
                Engine.EndOfFrameLoads();
                Engine.FlushDestroys();
                AudioSource.Advance(deltaTime);
                Input.EndFrame();
            }
            finally
            {
                Engine.InFrame = false;
                Engine.InEndOfFrame = false;
                Time._inFixedUpdate = false;
            }
        }

        // The builder makes the level's objects; they wake (Awake, OnEnable) only once it has returned.
        // Names with no builder load an empty level.
        public static void RegisterLevel(string name, Action build) { Engine.RegisterLevel(name, build); }

        // The touches of the next frame only.
        public static void SetTouches(params Touch[] touches) { Input.SetNext(touches); }

        // Down during the next frame only.
        public static void PressKey(KeyCode key) { Input.PressNext(key); }

        // Also reloads PlayerPrefs from that folder's file, as a restart would.
        public static void SetPersistentDataPath(string path)
        {
            Application._persistentDataPath = path;
            PlayerPrefs.Reload();
        }

        public static void RegisterLayer(string name, int layer) { LayerMask.Register(name, layer); }
    }
}
