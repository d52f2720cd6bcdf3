/*
 * Copies a list of named values onto the sibling Animator when this component is invoked as a game
 * action. Each variable's type picks the Animator setter, and the single numeric Value serves as
 * bool (nonzero is true), integer or float, while triggers ignore it. Start must run before
 * Invoke, because the Animator is only cached there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
class AnimationVariableController : MonoBehaviour, IUniversalAction, IGameAction<AnimationParameter>
{
    private Animator _animator;

    public void Start()
    {
        _animator = GetComponent<Animator>();
    }

    #region Implementation of IGameAction<AnimationParameter>

    public void Invoke(ITriggerParameter<AnimationParameter> parameter)
    {
        List<AnimationVariable> variables = parameter.Parameter.Variables;

        for (int i = 0; i < variables.Count; i++)
        {
            AnimationVariable variable = variables[i];

            // Types other than these four set nothing.
            switch (variable.Type)
            {
                case VariableType.Bool:
                    _animator.SetBool(variable.Name, variable.Value != 0);
                    break;
                case VariableType.Int:
                    // The cast truncates toward zero, so a Value of 2.7 sets 2.
                    _animator.SetInteger(variable.Name, (int)variable.Value);
                    break;
                case VariableType.Float:
                    _animator.SetFloat(variable.Name, variable.Value);
                    break;
                case VariableType.Trigger:
                    _animator.SetTrigger(variable.Name);
                    break;
            }
        }
    }

    /// <summary>
    /// Reports the parameter type this action accepts.
    /// </summary>
    public Type ActionType { get { return typeof(AnimationParameter); } }

    #endregion
}
