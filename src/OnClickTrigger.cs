/*
 * Runs the inherited trigger's Invoke whenever this object is clicked through IClickable.
 */
using UnityEngine;

public class OnClickTrigger : GameTrigger, IClickable
{
    public void Click()
    {
        Invoke();
    }
}
