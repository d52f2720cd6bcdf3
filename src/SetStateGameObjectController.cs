/*
 * Activates or deactivates the GameObject named in a SetStateParameter, according to its Value
 * flag.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SetStateGameObjectController : MonoBehaviour, IUniversalAction, IGameAction<SetStateParameter>
{
    public void Invoke(ITriggerParameter<SetStateParameter> parameter)
    {
         parameter.Parameter.TargetObject.SetActive(parameter.Parameter.Value);
    }

    public Type ActionType
    {
        get { return typeof(SetStateParameter); }
    }
}
