/*
 * Same layer test on collider entry, but the trigger fires only while the referenced Lookable
 * reports itself Visible.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnLookEnterTrigger : GameTrigger
{
    public LookableObject Lookable;
    public LayerMask TriggerObject;

    private void OnTriggerEnter(Collider other)
    {
        if (Lookable.Visible)
        {
            var layerMask = 1 << other.gameObject.layer;
            if ((TriggerObject.value & layerMask) != 0)
                Invoke();
        }
    }
}
