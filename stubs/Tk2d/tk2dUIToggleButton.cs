// Stand-in for 2D Toolkit's tk2dUIToggleButton: an on/off switch raising OnToggle when it changes.
using System;

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
    public event Action<tk2dUIToggleButton> OnToggle;

    private bool _isOn;

    public bool IsOn
    {
        get { return _isOn; }
        set
        {
            if (_isOn == value)
            {
                return;
            }
            _isOn = value;
            if (OnToggle != null)
            {
                OnToggle(this);
            }
        }
    }
}
