using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small coroutines for StartCoroutine: stepped values and delayed calls.
/// </summary>
public static class CoroutineHelper
{
    /// <summary>
    /// Calls step with a value going from `from` to `to` over time seconds, once a frame, ending on
    /// `to`; then calls onComplete if there is one.
    /// </summary>
    public static IEnumerator InvokeWithStep(Action<float> step, float from, float to, float time, Action onComplete)
    {
        float t = 0f;
        while (t < time)
        {
            step(Mathf.Lerp(from, to, t / time));
            yield return null;
            t += Time.deltaTime;
        }

        step(to);
        if (onComplete != null)
        {
            onComplete();
        }
    }

    public static IEnumerator PauseDo(Action action, float time)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    /// <summary>
    /// After time seconds, runs onHeldBack if holdBack() is true, else action.
    /// </summary>
    public static IEnumerator PauseDo(Action action, float time, Func<bool> holdBack, Action onHeldBack)
    {
        yield return new WaitForSeconds(time);
        if (holdBack())
        {
            onHeldBack();
        }
        else
        {
            action();
        }
    }

    public static IEnumerator PauseFramesDo(Action action, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }

        action();
    }
}
