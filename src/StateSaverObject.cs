/*
 * Pairs a scene GameObject with a string key that StateSaver uses to match its saved active state.
 */
using System;
using UnityEngine;

[Serializable]
public class StateSaverObject
{
    [SerializeField]
    public GameObject GameObject;
    [SerializeField]
    public string Id;
}
