/*
 * Carries settable values only: a state flag, an audio clip, two switches and two damage amounts.
 */
using UnityEngine;

public class EnableObjectParameters
{
    public bool State { get; set; }
    public AudioClip AudioClip { get; set; }
    public bool ForceLook { get; set; }
    public bool NeedChangeState { get; set; }
    public float Damage { get; set; }
    public float StartDamage { get; set; }
}
