using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Door that spends KeyItem from the inventory to unlock itself on the first click while locked.
/// </summary>
public class KeyDoorController : DoorController
{
    public string KeyItem;

    public AudioClip KeyUsed; 

    public override void Click() 
    { 
        if(!string.IsNullOrEmpty(KeyItem) &&
            Locked &&
            PlayerInventory.Inventory.UseItem(KeyItem, gameObject))
        {
            Locked = false;

            if (KeyUsed != null)
            {
                // Setting the click time here means the delayed base Click lands just under the
                // 1.2 second limit and would be dropped; with no KeyUsed sound the door opens at
                // once.
                _lastClickTime = Time.timeSinceLevelLoad;

                PlaySound(KeyUsed);

                StartCoroutine(CoroutineHelper.PauseDo(base.Click, 1.0f));
            }
            else
            {
                base.Click();
            }
        }
        else
        {
            base.Click();
        }
    }

}
