/*
 * Shows and hides a window by moving it between its shown and hidden local positions. It can also
 * run a callback on close. While the window is open, a coroutine started by the name
 * CheckBackButton runs, and closing stops it by the same name.
 */
using UnityEngine;
using System;

public class ModalWindow : Window
{
    private Action _onClose;

    public override void ShowWindow(bool addToStack = true)
    {
        // Clears any callback left from an earlier ShowWindow(Action), so a plain open doesn't run
        // it.
        _onClose = null;
        Debug.Log("Open " + gameObject.name);
        ShowModalWindow(_showedPos);
        StartCoroutine("CheckBackButton");
    }

    public void ShowWindow(Action onClose)
    {
        _onClose = onClose;
        Debug.Log("Open " + gameObject.name);
        ShowModalWindow(_showedPos);
        StartCoroutine("CheckBackButton");
    }

    public override void CloseWindow(bool addToStack = true)
    {
        StopCoroutine("CheckBackButton");
        Debug.Log("Close " + gameObject.name);
        ShowModalWindow(_hiddenPos);
        if (_onClose != null)
        {
            // The callback runs after the window is moved to its hidden position.
            _onClose();
        }
    }

    private void ShowModalWindow(Vector3 to)
    {
        transform.localPosition = to;
    }

    public override void Back()
    {
        CloseWindow();
    }
}
