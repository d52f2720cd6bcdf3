/*
 * Lets the player fill a canister item through a count shared by every instance. A click with the
 * canister in the inventory marks this instance used and raises the static count. The click that
 * brings the count to three or more consumes the canister, adds the filled item and fires Fill,
 * while earlier clicks fire NotFill. The used flag and the shared count are saved as JSON, keyed
 * by a GUID.
 */
using UnityEngine;
using System;
using LitJson;
using Random = System.Random;

public class CarFuelController : MonoBehaviour, IClickable, ISaveable
{
    public string CanisterItem;
    public string FilledItem;

    public GameTrigger Fill;
    public GameTrigger NotFill;

    private class CarFormat
    {
        public bool Value { get; set; }
        public int UsedCount { get; set; }
    }

    private bool _used;

    [HideInInspector] [SerializeField] private string _textId;
    private Guid _id;

    /// <summary>
    /// Static, so all instances add to one total, and each Deserialize overwrites it for all of
    /// them.
    /// </summary>
    public static int UsedCount = 0;

    //Use this for initialization
    void Start()
    {

    }

    //Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        if (_used) return;
        if (PlayerInventory.Inventory.HasItem(CanisterItem))
        {
            // Set before the count is checked, so this instance ignores later clicks even if
            // UseItem then fails.
            _used = true;
            UsedCount++;
            // For example, the third instance clicked raises the count from 2 to 3 and fills, but
            // the first two only fire NotFill.
            if (UsedCount >= 3)
            {
                if (PlayerInventory.Inventory.UseItem(CanisterItem, gameObject))
                {
                    PlayerInventory.Inventory.AddItem(FilledItem, 1);
                    if (Fill != null)
                    {
                        Fill.Invoke();
                    }
                }
            }
            else
            {
                if (NotFill != null)
                {
                    NotFill.Invoke();
                }
            }
        }
    }

    public Guid Id
    {
        get
        {
            // Parses the saved text form once. Without it the id stays Guid.Empty.
            if (_id == Guid.Empty && !string.IsNullOrEmpty(_textId))
                _id = new Guid(_textId);
            return _id;
        }
    }

    public void Generate()
    {
        _id = Guid.NewGuid();
        // Keeps the text form in the hidden serialized field so the id is kept when the object is
        // saved.
        _textId = Id.ToString();
    }

    public string Serialize()
    {
        CarFormat format = new CarFormat() {Value = _used, UsedCount = UsedCount};
        string str = JsonMapper.ToJson(format);
        return str;
    }

    public void Deserialize(string node)
    {
        CarFormat format = JsonMapper.ToObject<CarFormat>(node);
        _used = format.Value;
        UsedCount = format.UsedCount;
    }
}
