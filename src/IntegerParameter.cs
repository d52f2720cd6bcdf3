/// <summary>
/// Action parameter carrying one integer, such as a stage for GlobalChanceController.
/// </summary>
public class IntegerParameter:BaseObject<IntegerParameter>
{
    [UnityEngine.SerializeField]
    public int Value;

    public override IntegerParameter Parameter
    {
        get { return this; }
    }
}
