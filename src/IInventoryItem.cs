/*
 * Contract for an inventory item with names, icons, found and hidden flags, a changeable count,
 * and a Use on a target.
 */
using System;
using UnityEngine;

public interface IInventoryItem 
{
	string Name {get;}
	string LocalizedName { get; }
	string Icon {get;}
	string HiddenIcon {get;}
	string Description { get; }
	bool Found {get; set;}
	bool Hidden {get;}
	int Count {get;}
	ItemType Type {get;}
	bool Use(GameObject target, int count);
	void AddCount(int count);
	void SetCount(int count);
	void Clear();
}
