/*
 * Declares one parameterless Look operation for objects that can be looked at.
 */
using UnityEngine;

interface ILookable
{
	void Look();
}
