/// <summary>
/// Wraps one read-only value of type T, as passed to IGameAction.Invoke.
/// </summary>
public interface ITriggerParameter<T>
{
	T Parameter {get;}
}
