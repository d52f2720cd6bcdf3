/*
 * Shows slots for the item names in Items. Items the player owns show their icon and give their
 * description on click. Items that are neither found nor hidden show their hidden icon with blank
 * text. The component also saves and loads the shared player inventory as JSON through ISaveable,
 * identified by a Guid kept as text. Awake empties the shared inventory, so anything added before
 * it runs is lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemsRenderer : MonoBehaviour, ISaveable
{
	public tk2dTextMesh Description;
	public tk2dSprite[] Sprites;

	private string[] _descriptions;

	public string[] Items;

	public void Awake ()
	{
		PlayerInventory.Inventory.Clear();
		_descriptions = new string[Sprites.Length];
	}

	public void Start ()
	{
		for (var i = 0; i < Sprites.Length; i++)
		{
			// Each click handler needs its own copy of the index; capturing i directly would give
			// every handler the value i has after the loop.
			var index = i;

			Sprites[i].GetComponent<tk2dUIItem>().OnClick += () =>
			{
				Description.text = _descriptions[index];
			};
		}
	}

	[HideInInspector][SerializeField]
	private string _textId;

	private Guid _id;

	public void Render ()
	{
		Description.text = string.Empty;

		// Every slot is blanked first, so slots beyond the current item count stay invisible.
		for (var i = 0; i < Sprites.Length; i++)
		{
			Sprites[i].color = Color.clear;
			_descriptions[i] = string.Empty;
		}

		var names = new List<string>();
		var descriptions = new List<string>();

		// Slot order follows the AllGameObjects item list, not the order of names in Items.
		var itemsObjs = AllGameObjects.Objects.Items.Where(t => Items.Contains(t.Name)).ToList();
		for (var i = 0; i < itemsObjs.Count; i++)
		{
			var item = itemsObjs[i];
			if (PlayerInventory.Inventory.HasItem(item))
			{
				names.Add(item.Icon);
				descriptions.Add(item.Description);
				continue;
			}

			if (item.Found == false && item.Hidden == false)
			{
				names.Add(item.HiddenIcon);
				descriptions.Add(string.Empty);
			}
		}

		// Stops at whichever list is shorter, so items beyond Sprites.Length are not drawn.
		for (var i = 0; i < names.Count && i < Sprites.Length; i++)
		{
			var item = names[i];
			_descriptions[i] = descriptions[i];

			var sprite = Sprites[i];
			sprite.color = Color.white;
			sprite.SetSprite(item);
		}
	}

	public Guid Id
	{
		get
		{
			// The Guid is rebuilt on first read from _textId, which is the serialized text form.
			if(_id == Guid.Empty && string.IsNullOrEmpty(_textId) == false)
			{
				_id = new Guid(_textId);
			}
			return _id;
		}
	}

	private class InventoryFormat
	{
		public InventoryItem[] Items {get; set;}
	}

	private class InventoryItem
	{
		public string Name {get; set;}
		public int Count {get; set;}
		public bool Found { get; set; }
	}

	public void Generate ()
	{
		_id = Guid.NewGuid();
		// Id returns the freshly generated _id here, because it is no longer empty.
		_textId = Id.ToString();
	}

	public void Deserialize (string node)
	{
		var format = LitJson.JsonMapper.ToObject<InventoryFormat>(node);
		foreach (var item in format.Items)
		{
			// AddItem marks each loaded item as found and sets or adds its saved count.
			PlayerInventory.Inventory.AddItem(item.Name, item.Count);
		}
	}

	public string Serialize ()
	{
		var format = new InventoryFormat();
		format.Items = new InventoryItem[PlayerInventory.Inventory.Items.Count];
		for (var i = 0; i < PlayerInventory.Inventory.Items.Count; i++)
		{
			var inventoryItem = PlayerInventory.Inventory.Items[i];
			var item = new InventoryItem { Name = inventoryItem.Name, Count = inventoryItem.Count, Found = inventoryItem.Found};

			format.Items[i] = item;
		}
		return LitJson.JsonMapper.ToJson(format);
	}
}
