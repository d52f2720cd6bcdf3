// Stand-in for 2D Toolkit's tk2dUIItem: a tappable UI item; the host presses, releases and clicks it.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;

    // The touch of the current press; the host sets it to move the finger while pressed.
    public tk2dUITouch Touch { get; set; }

    // Host: a finger goes down on the item. A hidden or disabled item gets no input.
    public void Press(tk2dUITouch touch)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        Touch = touch;
        if (OnDown != null)
        {
            OnDown();
        }
    }

    // Host: the finger lifts.
    public void Release()
    {
        if (isActiveAndEnabled && OnRelease != null)
        {
            OnRelease();
        }
    }

    // Host: a completed tap on the item.
    public void Click()
    {
        if (isActiveAndEnabled && OnClick != null)
        {
            OnClick();
        }
    }
}
