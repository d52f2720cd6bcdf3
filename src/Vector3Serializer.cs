/*
 * Turns a Vector3 into text such as "1.5!0!-2" and parses such text back by splitting it on '!'.
 */
using UnityEngine;

public static class Vector3Serializer
{
	public static string Serialize(this Vector3 vector)
	{
		return vector.x + "!" + vector.y + "!" + vector.z;
	}

    public static Vector3 Deserialize(string vector)
	{
		string[] p = vector.Split('!');
		return new Vector3(float.Parse(p[0]), float.Parse(p[1]), float.Parse(p[2]));
	}
}
