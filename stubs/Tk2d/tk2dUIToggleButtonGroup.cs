// Stand-in for 2D Toolkit's tk2dUIToggleButtonGroup: a choice of one, raising OnChange when it changes.
using System;
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
    public event Action<tk2dUIToggleButtonGroup> OnChange;

    private int _selectedIndex;

    public int SelectedIndex
    {
        get { return _selectedIndex; }
        set
        {
            if (_selectedIndex == value)
            {
                return;
            }
            _selectedIndex = value;
            if (OnChange != null)
            {
                OnChange(this);
            }
        }
    }
}
