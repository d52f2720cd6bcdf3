/// <summary>
/// Kind of Animator parameter that an AnimationVariable sets.
/// </summary>
public enum VariableType
{
    Bool,
    Int,
    Float,
    Trigger
}
