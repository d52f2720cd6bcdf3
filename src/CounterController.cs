/*
 * Counts invocations and fires CompleteTrigger each time the count reaches TargetCount, then
 * starts counting again from zero.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

class CounterController : MonoBehaviour, IUniversalAction, IGameAction<EmptyParameter>
{   
    public GameTrigger CompleteTrigger;

    private int _currentCount;

    public int TargetCount = 1;

    public void Invoke(ITriggerParameter<EmptyParameter> parameter)
    {
        _currentCount++;

        // With TargetCount 3 it fires on the third call, the sixth and so on; 0 or 1 fires on
        // every call.
        if (_currentCount >= TargetCount)
        {
            if(CompleteTrigger != null)
            {
                CompleteTrigger.Invoke();
            }

            _currentCount = 0;
        }
    }

    public Type ActionType
    {
        get { return typeof(EmptyParameter); }
    }
}
