/// <summary>
/// Action parameter carrying one string, such as an item or level name.
/// </summary>
public class StringParameter : BaseObject<StringParameter>
{
    [UnityEngine.SerializeField]
    public string Value = string.Empty;

    public override StringParameter Parameter
    {
        get { return this; }
    }
}
