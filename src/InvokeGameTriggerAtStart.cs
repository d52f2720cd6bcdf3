/*
 * Invokes Trigger once at Start; that trigger's own guards and chance still apply.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class InvokeGameTriggerAtStart : MonoBehaviour
{
    public GameTrigger Trigger;

    void Start()
    {
        Trigger.Invoke();
    }

    void Update()
    {
        
    }
}
