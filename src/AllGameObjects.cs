/*
 * Loads the "GameItems" asset from Resources and turns its authored records into inventory item
 * objects, cached on one shared instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllGameObjects : ScriptableObject
{
	private static AllGameObjects _objects;

	public List<GameItem> GameItems;

	public List<IInventoryItem> Items;

	public static AllGameObjects Objects
	{
		get
		{
			// The load and conversion run only on first access, so every caller shares the same
			// item objects and any count or Found state stored on them.
			if(_objects == null)
			{
				_objects = LoadItems();
				_objects.Items = _objects.GetItems();
			}

			return _objects;
		}
	}

	public static AllGameObjects LoadItems ()
	{
		return (AllGameObjects)Resources.Load("GameItems");
	}

	public List<IInventoryItem> GetItems ()
	{
		var items = new List<IInventoryItem>();

		foreach (var gameItem in GameItems)
		{
			// Only the Key type produces an item, with its count starting at 0; records of any
			// other type are skipped.
			switch (gameItem.Type)
			{
				case(ItemType.Key):
					items.Add(
						new KeyItem(gameItem.Name, gameItem.LocalizedName, gameItem.Icon, gameItem.HiddenIcon, 0, gameItem.Description, gameItem.Hidden));
					break;
			}
		}

		return items;
	}
}
