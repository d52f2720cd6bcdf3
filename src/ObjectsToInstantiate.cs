/*
 * One ObjectShuffle entry: the object, how many clones to make, whether it is placed first, and
 * its local offset and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectsToInstantiate
{
	[SerializeField]
	public GameObject Object;

	[SerializeField]
	public int Count;

	[SerializeField]
	public bool Important;

	[SerializeField]
	public Vector3 Position;

	[SerializeField]
	public Vector3 Rotation;
}
