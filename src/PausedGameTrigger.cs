/*
 * A GameTrigger whose Invoke first waits a random MinPause to MaxPause seconds, then runs the
 * usual checks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PausedGameTrigger : GameTrigger
{
    [SerializeField]
    public float MaxPause;

    [SerializeField]
    public float MinPause;

    [SerializeField]
    public float _maxValue;

    [SerializeField]
    public float _minValue;

    public override void Invoke()
    {
        // Each call starts its own wait, so every call in a burst is checked later.
        StartCoroutine(Wait(UnityEngine.Random.Range(MinPause, MaxPause)));
    }

    public IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);

        base.Invoke();
    }
}
