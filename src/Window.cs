/*
 * Base for menu windows that slide in and out behind a curtain sprite, with one shown window and a
 * back-stack shared by every window through static fields. Showing a window closes the current one
 * and, by default, pushes it onto the stack; Back pops the top entry and shows it without pushing
 * again. With an empty stack, Back opens the close-confirmation window instead. Each shown window
 * watches for Escape and treats it as Back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Window : MonoBehaviour
{
    /// <summary>
    /// Static, so every Window subclass shares one shown window and one stack.
    /// </summary>
    protected static Window _showedWindow;
    protected static List<Window> windowStack;

    public tk2dSprite curtain;
    public tk2dUIItem backButton;

    protected Vector3 _showedPos = new Vector3(0, 0, 0f);
    protected Vector3 _hiddenPos = new Vector3(1000, 1000, 0f);

    protected void Awake()
    {
        if (this.backButton != null)
        {
            this.backButton.OnClick += () =>
            {
                this.Back();
            };
        }
    }

    /// <summary>
    /// Clears the stack on each scene load; _showedWindow is left as it was.
    /// </summary>
    private void OnLevelWasLoaded(int index)
    {
        windowStack = new List<Window>();
    }

    public virtual void ShowWindow(bool addToStack = true)
    {
        // Started before the early return, so showing the already-shown window still restarts its
        // Escape watch.
        StartCoroutine("CheckBackButton");
        if (_showedWindow == this)
        {
            return;
        }
        if (windowStack == null)
        {
            windowStack = new List<Window>();
        }
        if (_showedWindow != null)
        {
            // The outgoing window is pushed onto the stack when addToStack is true, which is how
            // Back finds it later.
            _showedWindow.CloseWindow(addToStack);
        }

        Debug.Log("Open " + this.gameObject.name);
        StartCoroutine(DragWindow(this._showedPos, .5f, .5f, true));

        _showedWindow = this;
    }

    public virtual void CloseWindow(bool addToStack = true)
    {
        StopCoroutine("CheckBackButton");
        Debug.Log("Close " + this.gameObject.name);
        if (windowStack == null)
        {
            windowStack = new List<Window>();
        }
        if (addToStack)
        {
            windowStack.Add(this);
        }
        StartCoroutine(DragWindow(this._hiddenPos, .5f, 0f, false));
    }

    public virtual void AddToStack()
    {
        if (windowStack == null)
        {
            windowStack = new List<Window>();
        }
        windowStack.Add(this);
    }

    protected IEnumerator CheckBackButton()
    {
        // Waiting one frame keeps an Escape press in the frame that opened the window from closing
        // it at once.
        yield return null;
        yield return StartCoroutine(WaitForKeyDown(KeyCode.Escape));
        this.Back();
    }

    IEnumerator WaitForKeyDown(KeyCode keyCode)
    {
        while (!Input.GetKeyDown(keyCode))
        {
            yield return null;
        }
    }

    public virtual void StopBack()
    {
        StopCoroutine("CheckBackButton");
    }

    public virtual void StartBack()
    {
        StartCoroutine("CheckBackButton");
    }

    public virtual void Back()
    {
        Debug.Log("Back", this);
        StopCoroutine("CheckBackButton");
        if (windowStack == null || windowStack.Count <= 0)
        {
            Debug.Log("Close message", this);
            // The callback restarts the Escape watch after the close-confirmation window is
            // dismissed.
            CloseModalWindow.Instance.ShowWindow(() =>
            {
                StartCoroutine("CheckBackButton");
            });
            return;
        }
        // Shown with addToStack false, so the window being left is not pushed, then popped; for
        // example a stack [Main, Levels] goes back to Levels and leaves [Main].
        windowStack[windowStack.Count - 1].ShowWindow(false);
        windowStack.RemoveAt(windowStack.Count - 1);
    }

    protected IEnumerator DragWindow(Vector3 to, float time, float pauseTime, bool show)
    {
        // The curtain's collider is on for the whole transition, so it catches input until the
        // end.
        curtain.gameObject.GetComponent<BoxCollider>().enabled = true;
        if (show)
        {
            curtain.color = new Color(0, 0, 0, 1);
        }
        else
        {
            curtain.color = new Color(0, 0, 0, 0);
        }
        // Showing waits 0.5 seconds while closing waits none, so the outgoing window's curtain
        // fades in before the incoming one starts to fade out.
        yield return new WaitForSeconds(pauseTime);
        if (show)
        {
            this.transform.localPosition = to;
        }
        float t = 0;

        while (t < time)
        {
            float nt = Mathf.Clamp01(t / time);
            // Sine ease-out: halfway through, t/time 0.5 gives sin(π/4), about 0.71, so the fade
            // moves fast first and slows near the end.
            nt = Mathf.Sin(nt * Mathf.PI * .5f);
            if (show)
            {
                curtain.color = new Color(0, 0, 0, 1 - nt);
            }
            else
            {
                curtain.color = new Color(0, 0, 0, nt);
            }
            yield return 0;
            // Uses tk2dUITime.deltaTime rather than Time.deltaTime.
            t += tk2dUITime.deltaTime;
        }
        if (show)
        {
            curtain.color = new Color(0, 0, 0, 0);
        }
        else
        {
            // A closing window moves off to _hiddenPos only after its curtain has fully covered
            // it.
            this.transform.localPosition = to;
            curtain.color = new Color(0, 0, 0, 1);
        }

        curtain.gameObject.GetComponent<BoxCollider>().enabled = false;
        yield return 0;
    }
}
