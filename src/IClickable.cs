/*
 * Declares one parameterless Click operation for objects that respond to clicks.
 */
using UnityEngine;

public interface IClickable
{
	void Click();
}
