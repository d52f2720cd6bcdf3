/*
 * Tries to use the item named by a StringParameter from the player inventory, then fires
 * SuccessUseTrigger or FailedUseTrigger depending on whether UseItem reports success.
 */
using System;
using UnityEngine;

public class UseItemAction : MonoBehaviour, IUniversalAction, IGameAction<StringParameter>
{
    public GameTrigger SuccessUseTrigger;

    public GameTrigger FailedUseTrigger;

    public void Invoke(ITriggerParameter<StringParameter> parameter)
    {
        if (PlayerInventory.Inventory.UseItem(parameter.Parameter.Value, gameObject))
        {
            if (SuccessUseTrigger != null)  
            {
                SuccessUseTrigger.Invoke();
            }
        }
        else
        {
            // Either trigger may be left empty; a missing one is skipped.
            if (FailedUseTrigger != null)
            {
                FailedUseTrigger.Invoke();
            }
        }
    }

    public Type ActionType
    {
        get
        {
            return typeof(StringParameter);
        }
    }
}
