/*
 * Serializable record of one authored item; AllGameObjects builds an inventory item from it
 * according to Type.
 */
using UnityEngine;
using System;

[Serializable]
public class GameItem
{
	[SerializeField]
	public string Name;
	[SerializeField] 
	public string LocalizedName;
	[SerializeField]
	public string Description;
	[SerializeField]
	public string Icon;
	[SerializeField]
	public string HiddenIcon;
	[SerializeField]
	public ItemType Type;
	[SerializeField] 
	public bool Hidden;
}
