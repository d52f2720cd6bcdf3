/*
 * A clickable machine used in two phases. While it is not Fixed, a click needs every item in
 * Items; it uses them, fires OpenTrigger, plays Audio, swaps the Activate and Deactivate objects
 * and marks the machine Fixed. After that, each click hands over all held FuelItem until FuelCount
 * reaches zero, which starts a looping sound and fires FilledTrigger. Only the Fixed flag is
 * saved.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GeneratorMechanismController : MonoBehaviour, IClickable, ISaveable
{
    public AudioClip Audio;

    public AudioClip StartGenerator;

    public GameTrigger OpenTrigger;

    public GameTrigger FilledTrigger;

    public GameObject [] Activate;

    public GameObject [] Deactivate;

    private MasterAudioSource _source;

    public string[] Items;

    public string FuelItem;

    /// <summary>
    /// Fuel units still needed; it can go below zero when a click hands over more than remain.
    /// </summary>
    public int FuelCount = 6;

    public bool Fixed;

    private bool _canOpen = true;

    public void Start()
    {
        _source = GetComponent<MasterAudioSource>();
    }

	public void PlaySound(AudioClip clip)
	{
		_source.Play(clip);
	}

    public void Click()
    {
        if(!_canOpen)
        {
            return;
        }

        if(!Fixed)
        {
            // Nothing is used unless all Items are held.
            if (!PlayerInventory.Inventory.HasItems(Items))
            {
                return;
            }

            for (int i = 0; i < Items.Length; ++i)
            {
                PlayerInventory.Inventory.UseItem(Items[i]);
            }

            if (OpenTrigger != null)
            {
                OpenTrigger.Invoke();
            }

            PlaySound(Audio);

            for (int i = 0; i < Activate.Length; ++i)
            {
                Activate[i].SetActive(true);
            }

            for (int i = 0; i < Deactivate.Length; ++i)
            {
                Deactivate[i].SetActive(false);
            }

            Fixed = true;
        }
        else
        {
            if (!PlayerInventory.Inventory.HasItem(FuelItem))
            {
                return;
            }

            // The whole held count goes in one call. Example: FuelCount 6 with 4 held leaves 2,
            // then 3 more leaves -1 and starts the generator.
            int itemCount = PlayerInventory.Inventory.ItemCount(FuelItem);

            if (PlayerInventory.Inventory.UseItem(FuelItem, gameObject, itemCount))
            {
                FuelCount -= itemCount;

                // Once the count is at or below zero, any later successful fueling passes this
                // check again.
                if (FuelCount <= 0)
                {
                    if (StartGenerator != null)
                    {
                         // Loop is set on the underlying source before playing, so the start sound
                         // keeps running.
                         _source.Source.loop = true;
                        _source.Play(StartGenerator, true);
                    }
                    

                    if (FilledTrigger != null) 
                    {
                        FilledTrigger.Invoke();
                    }
                }
            }
        }
    }

    #region Interface Implementation

    [SerializeField, HideInInspector]
    private string _textId;

    private Guid _id;

    /// <summary>
    /// Parsed lazily from _textId, the serialized text form written by Generate.
    /// </summary>
    public Guid Id
    {
        get
        {
            if(_id == Guid.Empty &&
                !String.IsNullOrEmpty(_textId))
            {
                _id = new Guid(_textId);
            }

            return _id;
        }
    }

    public void Generate()
    {
        _id = Guid.NewGuid();

        _textId = Id.ToString();
    }

    public virtual void Deserialize(string node)
    {
        GeneratorFormat format = LitJson.JsonMapper.ToObject<GeneratorFormat>(node);

        Fixed = format.Fixed;
    }

    public virtual string Serialize()
    {

        GeneratorFormat format = new GeneratorFormat()
        {
            Fixed = Fixed
        };

        string json = LitJson.JsonMapper.ToJson(format);

        return json;
    }

    protected class GeneratorFormat
    {
        public bool Fixed { get; set; }
    }

    #endregion
}
