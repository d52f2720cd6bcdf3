/*
 * Each physics step casts a 20-unit ray along this transform's forward and calls Look on an
 * ILookable on the first hit, for as long as it stays in view.
 */
using UnityEngine;

public class LookTriggerCaller : MonoBehaviour 
{
    public LayerMask Mask;

    public string TriggerLayerName = "Trigger"; 

	private Transform _cachedTransform;

	private int _value;

	private int _triggerLayer;

	private void Start()
	{
		_cachedTransform = transform;
		_value = Mask.value;
		_triggerLayer = LayerMask.NameToLayer(TriggerLayerName);
	}

	private void FixedUpdate()
	{
		RaycastHit hit;
		var ray = new Ray(_cachedTransform.position, _cachedTransform.forward);
		if (Physics.Raycast(ray, out hit, 20, _value))
		{
			Collider collider = hit.collider;
			// Only the nearest hit within Mask counts, so an object on another layer in front
			// hides the trigger.
			if (collider.gameObject.layer != _triggerLayer)
			{
				return;
			}
			
			var target = collider.GetComponent(typeof(ILookable)) as ILookable;

			if (target != null)
			{
                Debug.DrawLine(_cachedTransform.position, hit.point, Color.blue);

				target.Look();
            }
        }
    }
}  
