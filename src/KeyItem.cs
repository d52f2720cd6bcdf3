/*
 * Inventory item of type Key. Its descriptive fields are fixed at construction, while Count and
 * Found change as the inventory uses it.
 */
using UnityEngine;

public class KeyItem : IInventoryItem
{
	public KeyItem(string name, string localizedName, string icon, string hiddenIcon, int count, string description, bool hidden)
	{
		Name = name;
		LocalizedName = localizedName;
		Icon = icon;
		HiddenIcon = hiddenIcon;
		Count = count;
		Description = description;
		Hidden = hidden;
	}
	#region IInventoryItem implementation

	public string Name { get; private set; }
	public string LocalizedName { get; private set; }
	public string Icon { get; private set; }
	public string HiddenIcon { get; private set; }
	public ItemType Type
	{
		get
		{
			return ItemType.Key;
		}
	}
	public int Count { get; private set; }

	public string Description { get; private set; }

	public bool Found { get; set; }

	public  bool Hidden { get; private set; }

	public void AddCount (int count)
	{
		Count = Count + count;
	}

	public void SetCount (int count)
	{
		Count = count;
	}

	public bool Use (GameObject target, int count)
	{
		// Refuses instead of going negative: with Count 2, using 3 returns false and leaves 2,
		// while using 2 succeeds and leaves 0.
		if (Count - count < 0)
		{
			return false;
		}

		Count = Count - count;

		return true;
	}

	public void Clear ()
	{
		Count = 0;
	}

	#endregion
}
