/*
 * Turns Visible on when Look is called and off five seconds later; each new Look restarts the five
 * seconds.
 */
using UnityEngine;

public class LookableObject : MonoBehaviour, ILookable
{
	public bool Visible;

	#region ILookable implementation

	private float _time;

	public void Look ()
	{
		Visible = true;
		_time = 5f;
	}

	#endregion

	public void Update ()
	{
		if (Visible)
		{
			_time -= Time.deltaTime;
			if (_time <= 0f)
			{
				Visible = false;
			}
		}
	}
}
