/// <summary>
/// Where PlaySoundEffectAction places its sound.
/// </summary>
public enum PointMode
{
    AtParent,
    AtParentPosition,
    AtPoint,
    AtParentWithOffset
}
