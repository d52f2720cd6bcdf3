/*
 * Plays Sound when this object collides with something on a layer in Layer, at a relative speed
 * above 2.
 */
using UnityEngine;

[RequireComponent(typeof(MasterAudioSource))]
public class OnHitSound : MonoBehaviour
{
	public AudioClip Sound;

	public LayerMask Layer;

	private MasterAudioSource _source;

	// Use this for initialization
	private void Start ()
	{
		_source = GetComponent<MasterAudioSource>();
	}

	private void OnCollisionEnter (Collision collision)
	{
		// Turns the layer index into a single bit to test against the mask; for example, layer 8
		// gives 256.
		var layerMask = 1 << collision.gameObject.layer;
		if ((Layer.value & layerMask) != 0)
		{
			if (collision.relativeVelocity.magnitude > 2f)
			{
				_source.Play(Sound);
			}
		}
	}
}
