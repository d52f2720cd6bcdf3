/*
 * Toggles a door between open and closed through Animator triggers, from player clicks or from a
 * DoorStateParameter action, and fires the matching GameTrigger on each change. Clicks are refused
 * while locked and debounced by 1.2 seconds through _lastClickTime, which KeyDoorController also
 * writes. The saved state is the open and locked flags as JSON, and loading snaps the animator
 * straight to the stored pose without firing any trigger.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class DoorController : MonoBehaviour, IUniversalAction, IClickable, ISaveable, IGameAction<DoorStateParameter>
{
    private Animator _animator;

    private MasterAudioSource _source;

    public bool IsOpen;

    public bool Locked;

    public AudioClip LockedSound;

    public GameTrigger LockedGameTrigger;

    public GameTrigger OpenGameTrigger;

    public GameTrigger CloseGameTrigger;

    /// <summary>
    /// Level time of the last accepted click; because it starts at 0, it also blocks clicks in the
    /// first 1.2 seconds after the level loads.
    /// </summary>
    protected float _lastClickTime;

    private void Awake()
    {
        _animator = GetComponent<Animator>();

        _source = GetComponent<MasterAudioSource>();
    }

    void Start()
    {
        // Play jumps to the pose without a transition, so the door starts in its inspector state
        // without animating.
        if(IsOpen)
        {
            _animator.Play("OpenState");
        }
        else
        {
            _animator.Play("CloseState");
        }
    }

    public void PlaySound(AudioClip clip)
    {
        if (_source != null)
        {
            _source.Play(clip);
        }
        else
        {
            Debug.LogError("Audio Source is null!!!", this);
        }
    }

    public virtual void Click()
    {
        if (Locked)
        {
            // The locked trigger fires only when a LockedSound is set.
            if (LockedSound != null)
            {
                if (LockedGameTrigger != null)
                {
                    LockedGameTrigger.Invoke();
                }

                PlaySound(LockedSound);
            }

            return;
        }

        // Example: a click at 5.0 after one accepted at 4.5 is ignored and does not move the 1.2
        // second window.
        if(Time.timeSinceLevelLoad - _lastClickTime < 1.2f)
        {
            return;
        }

        _lastClickTime = Time.timeSinceLevelLoad;

        if (IsOpen)
        {
            _animator.SetTrigger("Close");

            IsOpen = false;
            
            if (CloseGameTrigger != null)
            {
               CloseGameTrigger.Invoke(); 
            }
        }
        else
        {
            _animator.SetTrigger("Open");
            
            IsOpen = true;

            if (OpenGameTrigger != null)
            {
                OpenGameTrigger.Invoke();
            }
        }
    }

    /// <summary>
    /// Always applies Locked; the open or closed state changes only when NeedSetState is set, skips
    /// the click debounce, and fires the trigger even if the door was already in that state.
    /// </summary>
    public void Invoke(ITriggerParameter<DoorStateParameter> parameter)
    {
        Locked = parameter.Parameter.Locked;

        if (parameter.Parameter.NeedSetState)
        {
            if (parameter.Parameter.Closed)
            {
                _animator.SetTrigger("Close");

                IsOpen = false;

                if (CloseGameTrigger != null)
                {
                    CloseGameTrigger.Invoke();
                }
            }
            else
            {
                _animator.SetTrigger("Open");

                IsOpen = true;

                if(OpenGameTrigger != null)
                {
                    OpenGameTrigger.Invoke();
                }
            }
        }
    }

    

    public Type ActionType
    {
        get { return typeof (DoorStateParameter); }
    }

    #region Serializable implementation

    [HideInInspector, SerializeField]
    private string _textId;

    private Guid _id;

    /// <summary>
    /// Parsed lazily from the serialized text; stays Guid.Empty until Generate has run or text is
    /// present.
    /// </summary>
    public Guid Id
    {
        get
        {
            if (_id == Guid.Empty &&
                !String.IsNullOrEmpty(_textId))
            {
                _id = new Guid(_textId);
            }

            return _id;
        }
    }

    /// <summary>
    /// Stores the new id as text as well, since only _textId is serialized.
    /// </summary>
    public void Generate()
    {
        _id = Guid.NewGuid();

        _textId = Id.ToString();
    }

    public void Deserialize(string node)
    {
        Debug.Log(name + ":" + node, this); 
        DoorStateFormat format = LitJson.JsonMapper.ToObject<DoorStateFormat>(node);

        this.Locked = format.Locked;

        this.IsOpen = format.State;

        // When Awake has not yet cached the animator, it is fetched here so the pose below can
        // still be applied.
        if (_animator == null)
        {
            Debug.LogError("Fatal door error", this);

            _animator = GetComponent<Animator>();
        }

        if (IsOpen)
        {
            _animator.Play("OpenState");
        }
        else
        {
            _animator.Play("CloseState");
        }
            
    }

    public string Serialize()
    {
        DoorStateFormat format = new DoorStateFormat()
        {
            Locked = Locked,
            State = IsOpen
        };

        string json  = LitJson.JsonMapper.ToJson(format);

        return json;
    }

    private class DoorStateFormat
    {
        public bool State { get; set; }

        public bool Locked { get; set; }
    }
    #endregion
}
