/*
 * Hands its clips to SoundManager as the background tracks on start.
 */
using UnityEngine;

public class Playlist : MonoBehaviour
{
	public AudioClip[] Clips;

	private void Start ()
	{
		SoundManager.SetBackgroundTracks(Clips);
	}
}
