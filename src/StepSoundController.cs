/*
 * Keeps track of the floor under the object and plays a random step clip from it when a step is
 * requested. A coroutine raycasts down every 0.33 seconds and keeps the last StepsSoundsData it
 * hit. PlayStepSound plays nothing without a floor, without clips, or when the controller is
 * barely moving.
 */
using UnityEngine;
using System.Collections;

public class StepSoundController : MonoBehaviour
{
    private Transform _cachedTransform;
    public StepsSoundsData currentFloor = null;
    public MasterAudioSource StepsSource;

    public TapController Controller;

    // Use this for initialization
    void Start()
    {
        _cachedTransform = transform;
        StartCoroutine(CheckFloor());

        if (Controller == null)
            Controller = GetComponent<TapController>();

    }

    private IEnumerator CheckFloor()
    {
        while (true)
        {
            RaycastHit info;
            // Casts 2 units straight down. A miss or a surface without StepsSoundsData keeps the
            // previous floor.
            if (Physics.Raycast(_cachedTransform.position, _cachedTransform.up*-1, out info, 2f))
            {
                StepsSoundsData data = info.collider.GetComponent(typeof (StepsSoundsData)) as StepsSoundsData;
                if (data != null)
                {
                    currentFloor = data;
                }
            }
            yield return new WaitForSeconds(0.33f);
        }
    }

    public void PlayStepSound()
    {
        if (currentFloor == null)
            return;

        if (currentFloor.Clips.Length < 1)
            return;

        // A squared length under 0.1 means a speed below about 0.32, which counts as standing
        // still.
        if (Controller._moveDirection.sqrMagnitude < 0.1f)
            return;

        // The integer Random.Range excludes its upper bound, so the index is always valid.
        int index = Random.Range(0, currentFloor.Clips.Length);

        StepsSource.Play(currentFloor.Clips[index]);

    }
}
