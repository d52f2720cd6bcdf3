/*
 * Plays a sound effect through SoundManager, choosing position and parent from the parameter's
 * PointMode; ActionType reports the parameter type this action accepts.
 */
using System;
using UnityEngine;

public class PlaySoundEffectAction : MonoBehaviour, IUniversalAction, IGameAction<PlaySoundEffectParameter>
{
	void Start ()
	{
	}

	void Update ()
	{
	}

    public void Invoke(ITriggerParameter<PlaySoundEffectParameter> parameter)
    {
        // A PointMode with no case here plays nothing.
        switch (parameter.Parameter.PointMode)
        {
            case PointMode.AtParent:
                SoundManager.PlayEffect(parameter.Parameter.Sound, Vector3.zero, parameter.Parameter.Parent, parameter.Parameter.Important);
                break;
            case PointMode.AtParentPosition:
                // Reads the parent's world position once at call time and passes no parent.
                SoundManager.PlayEffect(parameter.Parameter.Sound, parameter.Parameter.Parent.transform.position, null,
                   parameter.Parameter.Important);
                break;
            case PointMode.AtPoint:
                SoundManager.PlayEffect(parameter.Parameter.Sound, parameter.Parameter.Vector, null,  parameter.Parameter.Important);
                break;
            case PointMode.AtParentWithOffset:
                // Passes the same Vector field as AtPoint, but together with the parent.
                SoundManager.PlayEffect(parameter.Parameter.Sound, parameter.Parameter.Vector, parameter.Parameter.Parent, parameter.Parameter.Important);
                break;

                }
    }

    public Type ActionType
    {
        get { return typeof (PlaySoundEffectParameter); }
    }
}
