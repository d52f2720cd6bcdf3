/*
 * Fires the trigger once one matching collider has stayed inside for TriggerTime seconds. Entry
 * records the first matching object and starts a per-frame timer; exit of that same object stops
 * it, so leaving early discards the time.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnStayTrigger : GameTrigger
{
    public LayerMask TriggerObject;
    public float TriggerTime;

    private bool _inside;
    private float _stayTime;
    private GameObject _target;

    void Start()
    {

    }

	private void OnTriggerEnter(Collider other)
	{
	    var layer = 1 << other.gameObject.layer;
	    if (_inside)
	        return;
        if ((layer & TriggerObject.value) != 0)
	    {
	        _inside = true;
	        _target = other.gameObject;
	        _stayTime = 0;
            StartCoroutine(WaitTime());
	    }
	}
   
    private void OnTriggerExit(Collider other)
    {
        if(_target == other.gameObject)
            _inside = false;
    }

    IEnumerator WaitTime()
	{
	    while (_inside)
	    {
	        yield return null;
            _stayTime += Time.deltaTime;
            if (_stayTime >= TriggerTime)
	        {
	            Invoke();
	            // The loop ends after firing, and _inside stays true, so the object must leave and
	            // re-enter to fire again.
	            _stayTime = 0;
                break;
	        }
	    }
	}
}
