/*
 * Serialized settings for one sound-effect play: clip, importance flag, placement mode, parent and
 * a point or offset vector; Parameter returns the object itself.
 */
using UnityEngine;

public class PlaySoundEffectParameter : BaseObject<PlaySoundEffectParameter>
{
    [SerializeField]
    public AudioClip Sound;
    [SerializeField]
    public bool Important;
    [SerializeField]
    public PointMode PointMode;
    [SerializeField]
    public Transform Parent;
    [SerializeField]
    public Vector3 Vector;

    public override PlaySoundEffectParameter Parameter
    {
        get { return this; }
    }
}
