/*
 * A click picks up time through the controller, then disables this object through the shared
 * cache.
 */
using UnityEngine;

public class DollTimeController : MonoBehaviour, IClickable {
    public TimeModeController TimeController;

	void Start () {	}

    public void Click() {
        TimeController.PickUp();
	    ObjectsCache.SharedObjectsCache.DisableObject(gameObject);
	}
}
