/*
 * In time mode, locks the listed doors, swaps object visibility, then keeps one pickup in play.
 * Each PickUp raises Count and moves a cached spawn object to a point away from the player,
 * skipping points already used until that record is cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class TimeModeController : MonoBehaviour
{
    public DoorController[] DoorToOpen;
	public GameObject[] DisableObjects;
	public GameObject[] EnableObjects;
	public Transform[] SpawnPoints;
	public GameObject SpawnObject;
	public int Count;
	public Transform Player;

	[Tooltip("Сколько тиков добавляется к игобьект спавна")]
	public int Limit = 10;

	private int _index = 0;
	private List<Transform> _spawned = new List<Transform>();
	void Start ()
	{
		// Outside time mode the component does nothing and the scene keeps its normal state.
		if (!TemporaryInformation.TimeMode) return;

		foreach (var doorController in DoorToOpen)
		{
			doorController.Invoke(new DoorStateParameter{Locked = true, NeedSetState = true});
		}

		foreach (var enableObject in EnableObjects)
		{
			enableObject.SetActive(true);
		}

		foreach (var disableObject in DisableObjects)
		{
			disableObject.SetActive(false);
		}

		SpawnNext();
	}

	public void PickUp()
	{
		Count++;

		SpawnNext();
	}

	public void SpawnNext()
	{
		ShowTextAction.Instance.Invoke("Найдено кукол: "+Count, 3f, Color.white, true);

		// Start makes the first call, so with three points the index goes 1, 2, then reaches 3 and
		// resets, leaving at most two points marked used.
		_index++;

		// The record of used points starts over with the count, before the points run out.
		if (SpawnPoints.Length <= _index)
		{
			_index = 0;
			_spawned.Clear();
		}

		var spawn = ObjectsCache.SharedObjectsCache.GetGameObject(SpawnObject);
		var point = GetNextPoint();
		spawn.transform.position = point.position;
		spawn.transform.rotation = point.rotation;
	}

	private Transform GetNextPoint()
	{
		// From the unused points, takes up to the seven farthest from the player, picks one at
		// random and marks it used.
		var unspawned = SpawnPoints.Except(_spawned).ToArray();
		var ordered = unspawned.OrderByDescending(i => (i.position - Player.transform.position).sqrMagnitude).Take(7).ToList();
		var point = ordered[UnityEngine.Random.Range(0, ordered.Count)];
		_spawned.Add(point);
		return point;
	}

}
