/*
 * One-time trigger fired by a click, after which the object is deactivated; on restore it rebuilds
 * trigger state from JSON and stays hidden if already fired.
 */
using LitJson;
using UnityEngine;

public class OnPickupTrigger : GameTrigger, IClickable
{
    public void Start()
    {
        OneTime = true;
    }

    public void Click()
    {
        Invoke();
        gameObject.SetActive(false);
    }

    public override void Deserialize(string node)
    {
        var save = JsonMapper.ToObject<TriggerFormat>(node);
        _triggered = save.Invoked;
        _triggerTime = Time.timeSinceLevelLoad - save.CooldownTime;
        if (_triggered && OneTime)
        {
            gameObject.SetActive(false);
        }
    }
}
