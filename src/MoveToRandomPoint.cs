/*
 * On start, parents this object under one randomly chosen point and zeroes its local position and
 * rotation.
 */
using System;
using UnityEngine;

public class MoveToRandomPoint : MonoBehaviour
{
	public Transform[] Points;

	private void Start ()
	{
		var p = Points[UnityEngine.Random.Range(0, Points.Length)];
		transform.parent = p;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
	}
}
