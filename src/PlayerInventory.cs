/*
 * A lazily created single inventory holding references to the shared item objects from
 * AllGameObjects. Overloads taking a name look the item up by Name and forward to the overloads
 * taking an object. An unknown name does nothing or returns false or 0. Counts live on the item
 * objects themselves, so Clear and RemoveItem zero them as well as dropping the item from the
 * list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInventory
{
	private static PlayerInventory _inventory;

	public List<IInventoryItem> Items;

	public static PlayerInventory Inventory
	{
		get
		{
			if(_inventory == null)
			{
				_inventory = new PlayerInventory();
			}

			return _inventory;
		}
	}

	private PlayerInventory ()
	{
		Items = new List<IInventoryItem>();
	}

	public void Clear ()
	{
		foreach (var i in Items)
		{
			i.Clear();
		}

		Items.Clear();
	}

	public void AddItem (string item, int count = 1)
	{
		var itemObj = AllGameObjects.Objects.Items.FirstOrDefault(i => i.Name == item);
		if (itemObj != null)
		{
			AddItem(itemObj, count);
		}
	}

	public void AddItem (IInventoryItem item, int count = 1)
	{
		// The first add sets the count instead of adding to it and marks the item found; adding 2
		// and then 3 gives 5.
		if (Items.Contains(item) == false)
		{
			Items.Add(item);
			item.SetCount(count);
			item.Found = true;
		}
		else
		{
			item.AddCount(count);
		}
	}

	public void RemoveItem (string item)
	{
		var itemObj = AllGameObjects.Objects.Items.FirstOrDefault(i => i.Name == item);
		if (itemObj != null)
		{
			RemoveItem(itemObj);
		}
	}



	public void RemoveItem (IInventoryItem item)
	{
		item.Clear();
		Items.Remove(item);
	}

	public bool HasItem (string item)
	{
		return HasItem(item, 1);
	}

	public bool HasItem (IInventoryItem item)
	{
		return HasItem(item, 1);
	}

	public bool HasItem (string item, int count)
	{
		var itemObj = AllGameObjects.Objects.Items.FirstOrDefault(i => i.Name == item);
		if (itemObj != null)
		{
			return HasItem(itemObj, count);
		}

		return false;
	}

	public bool HasItem (IInventoryItem item, int count)
	{
		// Needs at least count units: an item with Count 3 passes a check for 3 and fails a check
		// for 4.
		if (Items.Contains(item) == false || item.Count - count < 0)
			return false;
		return true;
	}

	public bool HasItems (params string[] items)
	{
		var objItems = AllGameObjects.Objects.Items.Where(x => items.Contains(x.Name)).ToArray();
		return HasItems(objItems);
	}

	public bool HasItems (params IInventoryItem[] items)
	{
		return items.All(t => Items.Contains(t) && t.Count > 0);
	}

	public bool UseItem (string item, GameObject target = null)
	{
		return UseItem(item, target, 1);
	}

	public bool UseItem (IInventoryItem item, GameObject target)
	{
		return UseItem(item, target, 1);
	}

	public bool UseItem (string item, GameObject target, int count)
	{
		var itemObj = AllGameObjects.Objects.Items.FirstOrDefault(i => i.Name == item);
		if(itemObj != null)
		{
		return UseItem(itemObj, target, count);
		}
		return false;
	}

	public bool UseItem (IInventoryItem item, GameObject target, int count)
	{
		// Items with a count of zero or less are rejected here; whether enough units remain is
		// left to the item's Use.
		if(Items.Contains(item) == false || item.Count <= 0)
		{
			return false;
		}
		return item.Use(target, count);
	}

	public int ItemCount (string item)
	{
		var itemObj = AllGameObjects.Objects.Items.FirstOrDefault(i => i.Name == item);
		if(itemObj != null)
		{
			return ItemCount(itemObj);
		}
		return 0;
	}

	public int ItemCount (IInventoryItem item)
	{
		// Reads the count straight from the item, whether or not it is currently in Items.
		return item.Count;
	}

	public void Save ()
	{
	}
}
