// Stand-in for 2D Toolkit's tk2dUIScrollbar: a value from 0 to 1, raising OnScroll when it changes.
using System;
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
    public event Action<tk2dUIScrollbar> OnScroll;

    private float _value;

    public float Value
    {
        get { return _value; }
        set
        {
            var clamped = Mathf.Clamp01(value);
            if (_value == clamped)
            {
                return;
            }
            _value = clamped;
            if (OnScroll != null)
            {
                OnScroll(this);
            }
        }
    }
}
