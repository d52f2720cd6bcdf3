/*
 * Lets callers switch this object's collider on or off with an int, where any non-zero value
 * enables it.
 */
using UnityEngine;

public class ColliderController : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetColliderState(int state)
    {
        GetComponent<Collider>().enabled = (state != 0);
    }
}
