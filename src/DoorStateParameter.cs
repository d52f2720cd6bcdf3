/// <summary>
/// Action parameter for DoorController: the lock flag, whether to change state, and whether that
/// state is closed.
/// </summary>
public class DoorStateParameter:BaseObject<DoorStateParameter>
{
    [UnityEngine.SerializeField]
    public bool Locked = false;

    [UnityEngine.SerializeField]
    public bool NeedSetState = false;
    
    [UnityEngine.SerializeField]
    public bool Closed = true;

    public override DoorStateParameter Parameter
    {
        get { return this; }
    }
}
