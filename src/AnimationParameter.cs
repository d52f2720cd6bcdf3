using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries a list of named variables to an IGameAction that accepts AnimationParameter.
/// </summary>
public class AnimationParameter : BaseObject<AnimationParameter>
{
    [SerializeField]
    public List<AnimationVariable> Variables = new List<AnimationVariable>();

    public override AnimationParameter Parameter
    {
        get
        {
            return this;
        }
    }
}

[System.Serializable]
public class AnimationVariable
{
    [SerializeField]
    public string Name;

    [SerializeField]
    public VariableType Type;

    /// <summary>
    /// A float, so Unity keeps it with the scene; Bool entries read non-zero as true and Int entries
    /// take its whole part.
    /// </summary>
    [SerializeField]
    public float Value;

    [System.NonSerialized]
    public bool ShowInInspector = false;
}
