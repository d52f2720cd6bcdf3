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
    /// Unity does not serialize fields of type object, so this value is not kept with the scene.
    /// </summary>
    [SerializeField]
    public object Value;

    [System.NonSerialized]
    public bool ShowInInspector = false;
}
