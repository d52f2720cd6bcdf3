/*
 * Action parameter naming a GameObject and the active state SetStateGameObjectController gives it.
 */
using UnityEngine;

public class SetStateParameter : BaseObject<SetStateParameter>
{
    [SerializeField]
    public GameObject TargetObject;

    [SerializeField]
    public bool Value;

    public override SetStateParameter Parameter
    {
        get { return this; }
    }
}
