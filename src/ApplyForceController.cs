/*
 * Pushes this object's rigidbody by the vector in a Vector3Parameter, added straight to its
 * velocity regardless of mass.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ApplyForceController : MonoBehaviour, IUniversalAction, IGameAction<Vector3Parameter>
{
    public void Invoke(ITriggerParameter<Vector3Parameter> parameter)
    {
        GetComponent<Rigidbody>().AddForce(parameter.Parameter.Vector, ForceMode.VelocityChange);
    }

    public Type ActionType
    {
        get 
        { 
            return typeof (Vector3Parameter);
        }
    }
}
