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
                // Clicks during the sound's second are ignored; the delayed base Click clears the
                // guard so the door opens once that second has passed. With no KeyUsed sound the
                // door opens at once.
                _lastClickTime = Time.timeSinceLevelLoad;

                PlaySound(KeyUsed);

                StartCoroutine(CoroutineHelper.PauseDo(() => { _lastClickTime = -1.2f; base.Click(); }, 1.0f));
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
