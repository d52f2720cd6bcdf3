/*
 * Flickers a light forever: lit for 0.5 to 10 seconds, then a few blinks, each 0.1 seconds off and
 * 0.2 to 0.8 seconds on.
 */
using UnityEngine;
using System.Collections;

public class WindowLightController : MonoBehaviour
{
	private MeshRenderer _meshRenderer;

	void Start()
	{
		_meshRenderer = GetComponent<MeshRenderer>();
		StartCoroutine(Blink());
	}

	private IEnumerator Blink()
	{
		while(true)
		{
			_meshRenderer.enabled = true;
			var rand = UnityEngine.Random.Range(0.5f, 10f);
			yield return new WaitForSeconds(rand);
			// The integer upper bound is exclusive, so count is 1, 2 or 3.
			var count = UnityEngine.Random.Range(1, 4);
			for(var i = 0; i < count; i++)
			{
				_meshRenderer.enabled = false;
				yield return new WaitForSeconds(0.1f);
				_meshRenderer.enabled = true;
				rand = UnityEngine.Random.Range(0.2f, 0.8f);
				yield return new WaitForSeconds(rand);
			}
		}
	}
}
