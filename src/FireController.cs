/*
 * Shows the fire direction with a null argument, or hides it by setting visibility to zero.
 */
using UnityEngine;

public class FireController : MonoBehaviour
{
    public DirectionController Fire;

    public void Show()
    {
        Fire.Show(null);
    }

    public void Hide()
    {
        Fire.SetVisibility(0);
    }
}
