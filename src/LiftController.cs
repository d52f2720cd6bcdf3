/*
 * Attaches Player to Parent and takes its rigidbody out of physics, making it kinematic without
 * gravity so it rides with the parent's movement.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

class LiftController : MonoBehaviour, IUniversalAction, IGameAction<EmptyParameter>
{
    public GameObject Player;

    public Transform Parent;

    public void Invoke(ITriggerParameter<EmptyParameter> parameter)
    {
        Player.transform.parent = Parent;

        Player.GetComponent<Rigidbody>().isKinematic = true;

        Player.GetComponent<Rigidbody>().useGravity = false;
    }

    public Type ActionType
    {
        get { return typeof(EmptyParameter); }
    }
}
