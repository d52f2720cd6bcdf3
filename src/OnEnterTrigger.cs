/*
 * Invokes the trigger when a collider whose layer bit is set in TriggerObject enters this
 * collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnEnterTrigger : GameTrigger
{
    public LayerMask TriggerObject;

	void Start ()
	{
	
	}

    private void OnTriggerEnter(Collider other)
    {
        var layerMask = 1 << other.gameObject.layer;
        if((TriggerObject.value & layerMask) != 0)            
            Invoke();
    }
}
