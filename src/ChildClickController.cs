/*
 * Forwards clicks on a child object to every IClickable component on its parent, so a child
 * collider can act as part of the parent's clickable area.
 */
using UnityEngine;

public class ChildClickController : MonoBehaviour, IClickable
{
    private Component[] _parentClickable;

    private void Start()
    {
        // Start must run before Click forwards anything, and the object needs a parent or this
        // lookup throws.
        _parentClickable = transform.parent.GetComponents(typeof(IClickable));
    }

    public void Click()
    {
        if (_parentClickable != null)
        {
            for (int i = 0; i < _parentClickable.Length; i++)
            {
                IClickable click = _parentClickable[i] as IClickable;
                if (click != null)
                {
                    click.Click();
                }
            }
        }
    }
}
