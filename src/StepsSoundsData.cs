/*
 * A list of step clips attached to a floor object, read by StepSoundController's downward raycast.
 */
using UnityEngine;

public class StepsSoundsData : MonoBehaviour
{
    public AudioClip[] Clips;
}
