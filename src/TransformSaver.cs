/*
 * Saves and restores this object's world position and Euler rotation for SaveManager, as JSON
 * holding two Vector3Serializer strings. Its Guid comes from a hidden serialized text, just as in
 * StateSaver.
 */
using System;
using UnityEngine;

public class TransformSaver : MonoBehaviour, ISaveable
{
    [SerializeField, HideInInspector]
    private string _textId = null;
    private Guid _id = Guid.Empty;

    public Guid Id
    {
        get
        {
            // Parsed once from the stored text; with none, Id stays Guid.Empty and the object is
            // not saved.
            if(_id == Guid.Empty && !string.IsNullOrEmpty(_textId)){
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

    public String Serialize()
    {
        var format = new TransformFormat
        {
            Position = transform.position.Serialize(),
            Rotation = transform.eulerAngles.Serialize(),
        };

        var s = LitJson.JsonMapper.ToJson(format);
        return s;
    }

    public void Deserialize(string node)
    {
        var format = LitJson.JsonMapper.ToObject<TransformFormat>(node);
        // Position is set before rotation, both in world space.
        transform.position = Vector3Serializer.Deserialize(format.Position);
        transform.eulerAngles = Vector3Serializer.Deserialize(format.Rotation);
    }


    private class TransformFormat
    {
        public string Position { set; get; }
        public string Rotation { set; get; }
    }
}
