/*
 * Action parameter holding a CameraPathAnimator and a GameTrigger; Parameter returns this same
 * instance.
 */
using UnityEngine;

public class CameraPathAnimatorParameter : BaseObject<CameraPathAnimatorParameter>
{
    [UnityEngine.SerializeField]
    public CameraPathAnimator Value;

    [UnityEngine.SerializeField]
    public GameTrigger OnCompleteTrigger;

    public override CameraPathAnimatorParameter Parameter
    {
        get { return this; }
    }
}
