using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of prefabs and reuses the copies that were put away.
/// </summary>
public class ObjectsCache
{
    private static ObjectsCache _sharedObjectsCache;

    // The prefab each handed-out copy was made from.
    private readonly Dictionary<GameObject, GameObject> _prefabs = new Dictionary<GameObject, GameObject>();
    // Put-away copies, by prefab.
    private readonly Dictionary<GameObject, List<GameObject>> _disabled = new Dictionary<GameObject, List<GameObject>>();

    public static ObjectsCache SharedObjectsCache
    {
        get
        {
            if (_sharedObjectsCache == null)
            {
                _sharedObjectsCache = new ObjectsCache();
            }

            return _sharedObjectsCache;
        }
    }

    public GameObject GetGameObject(GameObject prefab)
    {
        List<GameObject> disabled;
        if (_disabled.TryGetValue(prefab, out disabled))
        {
            // Copies destroyed by a level change compare equal to null.
            disabled.RemoveAll(o => o == null);
            if (disabled.Count > 0)
            {
                var reused = disabled[disabled.Count - 1];
                disabled.RemoveAt(disabled.Count - 1);
                reused.SetActive(true);
                return reused;
            }
        }

        var copy = Object.Instantiate(prefab);
        copy.SetActive(true);
        _prefabs[copy] = prefab;
        return copy;
    }

    public void DisableObject(GameObject gameObject)
    {
        gameObject.SetActive(false);

        GameObject prefab;
        if (_prefabs.TryGetValue(gameObject, out prefab))
        {
            List<GameObject> disabled;
            if (!_disabled.TryGetValue(prefab, out disabled))
            {
                disabled = new List<GameObject>();
                _disabled[prefab] = disabled;
            }

            disabled.Add(gameObject);
        }
    }
}
