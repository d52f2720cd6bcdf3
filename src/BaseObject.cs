/*
 * A serializable trigger parameter; Invoke passes this object to the first component on Target
 * implementing IGameAction<T>, if any, then calls the base Invoke.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BaseObject<T> : TriggerParameter, ITriggerParameter<T>
{
    public virtual T Parameter { get; private set; }

    public override void Invoke()
    {
        IGameAction<T> action = Target.GetComponent(typeof(IGameAction<T>)) as IGameAction<T>;
        if (action != null)
        {
            action.Invoke(this);
        }
        base.Invoke();
    }
}
