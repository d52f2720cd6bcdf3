/*
 * Saves and restores which listed GameObjects are active, for SaveManager. Each entry is stored as
 * its string Id and activeSelf. Deserialize sets the active state of each entry it finds by Id.
 * The object's own Guid comes from a hidden serialized text, so it is kept with the scene.
 */
using System;
using System.Linq;
using UnityEngine;

public class StateSaver : MonoBehaviour, ISaveable
{
    [SerializeField]
    public StateSaverObject[] GameObjects;

    [SerializeField, HideInInspector]
    private string _textId = null;
    private Guid _id = Guid.Empty;

    public Guid Id
    {
        get
        {
            // The Guid is parsed from _textId on first use; with neither set, Id stays Guid.Empty
            // and SaveManager skips this object.
            if (_id == Guid.Empty && !string.IsNullOrEmpty(_textId))
            {
                _id = new Guid(_textId);
            }
            return _id;
        }
    }

    /// <summary>
    /// Creates a new Guid and stores its text form so it is kept with the scene.
    /// </summary>
    public void Generate()
    {
        _id = Guid.NewGuid();
        _textId = Id.ToString();
    }

    public void Deserialize(string node)
    {
        var format = LitJson.JsonMapper.ToObject<StateSaverFormat>(node);
        foreach (var item in format.Items)
        {
            // Stored entries whose Id is no longer listed are ignored.
            var obj = GameObjects.FirstOrDefault(o => o.Id == item.Id);
            if (obj != null)
            {
                obj.GameObject.SetActive(item.State);
            }
        }
    }

    public String Serialize()
    {
        var format = new StateSaverFormat();
        format.Items = new StateSaverItemFormat[GameObjects.Length];
        for (int i = 0; i < GameObjects.Length; i++)
        {
            StateSaverObject o = GameObjects[i];
            format.Items[i] = new StateSaverItemFormat
            {
                Id = o.Id,
                State = o.GameObject.activeSelf
            };
        }

        var s = LitJson.JsonMapper.ToJson(format);
        return s;
    }

    private class StateSaverFormat
    {
        public StateSaverItemFormat[] Items;
    }

    private class StateSaverItemFormat
    {
        public string Id { set; get; }
        public bool State { set; get; }
    }
}
