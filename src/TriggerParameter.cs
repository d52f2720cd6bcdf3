/*
 * Base for the entries in GameTrigger.Actions; Invoke and the two draw hooks do nothing until a
 * subclass overrides them.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerParameter : MonoBehaviour
{
    /// <summary>
    /// An auto-property, so Unity does not serialize it.
    /// </summary>
    public bool ShowInInspector { get; set; }

    public virtual void DrawInspector()
    {
        
    }

    public virtual void DrawSceneGUI()
    {
        
    }

    [SerializeField]
    private GameObject _target;

    public GameObject Target
    {
        get { return _target; }
        set
        {
            _target = value;
        }
    }

    public virtual void Invoke()
    {
        
    }
}
