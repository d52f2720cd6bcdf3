/*
 * On start, shuffles both the spawn points and the object entries. It then places all important
 * entries before the others, each placement taking the next point until the points run out. An
 * entry whose object is already active in the scene moves that object and uses one point. An
 * inactive object is treated as a template and cloned Count times, one point per clone.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

class ObjectShuffle : MonoBehaviour
{
	public Transform[] Points;
	public ObjectsToInstantiate[] Objects;

	public void Start ()
	{
		// Ordering by a new Guid per element gives a random order.
		Points = Points.OrderBy(emp => Guid.NewGuid()).ToArray();
		Objects = Objects.OrderBy(emp => Guid.NewGuid()).ToArray();

		int index = 0;

		// Important entries are handled first, so they get points before the others can use them
		// up.
		var objs = Objects.Where(p => p.Important);
		foreach (var o in objs)
		{
			if (o.Object.activeInHierarchy)
			{
				if (index >= Points.Length)
				{
					return;
				}
				var obj = o.Object;
				obj.transform.parent = Points[index];
				obj.transform.localPosition = o.Position;
				obj.transform.localEulerAngles = o.Rotation;
				index++;
				continue;
			}

			for (int i = 0; i < o.Count; i++)
			{
				if (index >= Points.Length)
				{
					return;
				}
				var obj = Instantiate(o.Object);
				obj.transform.parent = Points[index];
				obj.transform.localPosition = o.Position;
				obj.transform.localEulerAngles = o.Rotation;
				// Strips the "(Clone)" suffix Unity appends, so the copy keeps the template's
				// name.
				var suffixIndex = obj.name.IndexOf("(Clone)");
				obj.name = obj.name.Remove(suffixIndex);
				index++;
			}
		}

		objs = Objects.Where(p => !p.Important);
		foreach (var o in objs)
		{
			if (o.Object.activeInHierarchy)
			{
				if (index >= Points.Length)
				{
					return;
				}
				var obj = o.Object;
				obj.transform.parent = Points[index];
				obj.transform.localPosition = o.Position;
				obj.transform.localEulerAngles = o.Rotation;
				index++;
				continue;
			}

			for (int i = 0; i < o.Count; i++)
			{
				if (index >= Points.Length)
				{
					return;
				}
				var obj = Instantiate(o.Object);
				obj.transform.parent = Points[index];
				obj.transform.localPosition = o.Position;
				obj.transform.localEulerAngles = o.Rotation;
				var suffixIndex = obj.name.IndexOf("(Clone)");
				obj.name = obj.name.Remove(suffixIndex);
				index++;
			}
		}
	}
}
