/// <summary>
/// Action parameter carrying one vector, zero by default, used by ApplyForceController.
/// </summary>
public class Vector3Parameter : BaseObject<Vector3Parameter>
{
    [UnityEngine.SerializeField]
    public UnityEngine.Vector3 Vector = UnityEngine.Vector3.zero;

    public override Vector3Parameter Parameter
    {
        get { return this; }
    }
}
