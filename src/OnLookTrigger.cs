/*
 * Invokes the inherited trigger whenever Look is called through ILookable.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnLookTrigger : GameTrigger, ILookable
{
    public void Look()
    {
        Invoke();
    }
}
