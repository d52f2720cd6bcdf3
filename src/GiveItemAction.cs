/*
 * Adds one of the item named by a StringParameter to the player inventory when invoked as an
 * action.
 */
using System;
using UnityEngine;

public class GiveItemAction : MonoBehaviour, IUniversalAction, IGameAction<StringParameter>
{ 
    public void Invoke(ITriggerParameter<StringParameter> parameter)
    {
        PlayerInventory.Inventory.AddItem(parameter.Parameter.Value, 1);
    }

    public Type ActionType
    {
        get
        {
            return typeof (StringParameter);
        }
    }
}
