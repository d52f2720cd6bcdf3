/*
 * Action parameter holding a start and a finish Transform and a rotation vector; Parameter returns
 * this same instance.
 */
using UnityEngine;

public class GirlSpawnParameter : BaseObject<GirlSpawnParameter>
{
    [SerializeField]
    public Transform FinishPosition;

    [SerializeField]
    public Transform StartPosition;

    [SerializeField]
    public Vector3 Rotation;

    public override GirlSpawnParameter Parameter
    {
        get { return this; }
    }
}
