/// <summary>
/// Trigger settings: a settable chance, a read-only multiplied chance, and a one-time flag.
/// </summary>
public interface IGameTrigger
{
	int TriggerChance {get; set;}
	int TriggerChanceMultipled {get;}
	bool IsOneTime {get; set;}
}
