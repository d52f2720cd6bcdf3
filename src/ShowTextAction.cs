/*
 * Shows queued on-screen text messages one at a time on a single text mesh. The first instance
 * becomes the static Instance and later ones destroy themselves; the survivor runs an endless
 * coroutine that takes the oldest message, fades it in, holds it for its Time, fades it out and
 * repeats. Every Invoke overload builds or forwards a ShowTextMessage onto that queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowTextAction : MonoBehaviour, IUniversalAction, IGameAction<ShowTextMessage>
{
    public static ShowTextAction Instance;
    private tk2dTextMesh _textMesh;
    private List<ShowTextMessage> _messages = new List<ShowTextMessage>();

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        _textMesh = GetComponent<tk2dTextMesh>();
        StartCoroutine(InvokeCoroutined());
    }

    public void Invoke(ITriggerParameter<ShowTextMessage> parameter)
    {
        Invoke(parameter.Parameter);
    }

    public void Invoke(ShowTextMessage parameter)
    {
        // Force drops messages still waiting, not the one already on screen.
        if (parameter.Force)
        {
            _messages.Clear();
        }
        _messages.Add(parameter);
    }

    public void Invoke(string parameter, float time, Color color, bool force)
    {
        Invoke(new ShowTextMessage { Message = parameter, Time = time, Color = color, Force = force});
    }

    /// <summary>
    /// Force stays false here, so this message waits behind any queued ones.
    /// </summary>
    public void Invoke(string parameter, float time, Color color)
    {
        Invoke(new ShowTextMessage { Message = parameter, Time = time, Color = color });
    }

    public void Invoke(string parameter, float time)
    {
        Invoke(new ShowTextMessage { Message = parameter, Time = time, Color = Color.white });
    }

    /// <summary>
    /// The one-argument form holds the text 5 seconds, overriding the class default of 20.
    /// </summary>
    public void Invoke(string parameter)
    {
        Invoke(new ShowTextMessage { Message = parameter, Time = 5, Color = Color.white });
    }

    public IEnumerator InvokeCoroutined()
    {
        while (true)
        {
            while (_messages.Count == 0)
            {
                // Polls every half second, so a new message may wait up to 0.5 s before it shows.
                yield return new WaitForSeconds(0.5f);
            }

            var message = _messages[0];
            _messages.Remove(message);
            _textMesh.text = message.Message;
            _textMesh.color = message.Color;
            yield return StartCoroutine(Show());
            yield return new WaitForSeconds(message.Time);
            yield return StartCoroutine(Hide());
            // Sets alpha to exactly 0 whatever value the stepped fade stopped at, before the next
            // message.
            _textMesh.color = new Color(1, 1, 1, 0);
            _textMesh.Commit();
        }
    }

    public IEnumerator Hide()
    {
        // Steps alpha by 0.1 every 0.1 s, so a full fade takes about one second; Show mirrors this
        // upward.
        var alpha = 1f;
        while (alpha > 0)
        {
            alpha -= 0.1f;
            var color = _textMesh.color;
            color.a = alpha;
            _textMesh.color = color;
            _textMesh.Commit();

            yield return new WaitForSeconds(0.1f);
        }
    }
   
    public IEnumerator Show()
    {
        var alpha = 0f;
        while (alpha < 1)
        {
            alpha += 0.1f;
            var color = _textMesh.color;
            color.a = alpha;
            _textMesh.color = color;
            _textMesh.Commit();

            yield return new WaitForSeconds(0.1f);
        }
    }

    public Type ActionType
    {
        get { return typeof(ShowTextMessage); }
    }
}

[Serializable]
public class ShowTextMessage : BaseObject<ShowTextMessage>
{
    [SerializeField]
    public string Message;
    [SerializeField]
    public bool Force;
    [SerializeField]
    public float Time = 20f;
    [SerializeField]
    public Color Color = Color.white;

    public override ShowTextMessage Parameter
    {
        get { return this; }
    }
}
