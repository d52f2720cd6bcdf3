/*
 * Plays the clip passed to PlaySound through the MasterAudioSource fetched on Start.
 */
using UnityEngine;


[RequireComponent(typeof(MasterAudioSource))]
public class PlayAnimationSound : MonoBehaviour
{
	private MasterAudioSource _source;

	public void Start ()
	{
		_source = GetComponent<MasterAudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		_source.Play(clip);
	}

}
