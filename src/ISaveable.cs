/*
 * Object identified by a Guid that converts to and from a string and can Generate itself.
 */
using System;
using UnityEngine;

public interface ISaveable
{
	Guid Id {get;}
	void Deserialize(string node);
	string Serialize();
	void Generate();
}
