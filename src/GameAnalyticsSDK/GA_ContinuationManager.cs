using System;
using System.Collections;
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// This is GameAnalytics own continuation manager
    /// Mirroring some of the functionality found in Unity 5 but in an independent way
    /// Used for tracking shaders while the editor is paused and while in playmode
    /// </summary>
    public static class GA_ContinuationManager
    {
        /// <summary>
        /// Pairs a routine with a predicate that reports when it is done.
        /// </summary>
        class EditorCoroutine
        {
            public IEnumerator Routine { get; private set; }
            public Func<bool> Done { get; private set; }
            public Action ContinueWith { get; private set; }

            public EditorCoroutine(IEnumerator routine, Func<bool> done)
            {
                Routine = routine;
                Done = done;
            }
        }
    }
}
