/// <summary>
/// Typed game action whose Invoke receives a trigger parameter carrying a T value.
/// </summary>
public interface IGameAction<T> : IUniversalAction
{
	void Invoke(ITriggerParameter<T> parameter);
}
