using UnityEngine;

/// <summary>
/// This script handles the joystick lunch and returns a normalized floating point value depending on the position
///	of the joystick in relation to the interactive area.
/// </summary>
public class Joystick : tk2dUIBaseItemControl
{
	public GameObject joystick;
	public bool IsPressed = false;

	public Vector2 position = Vector2.zero;
	public Vector2 delta = Vector2.zero;
	public float radius=1;
	private Camera cam;

	public int lastTouchId;
	
	public GameObject Parent;

	/// <summary>
	/// Handlers are added on enable and removed on disable, so re-enabling never subscribes twice.
	/// </summary>
	public void OnEnable()
	{
		if (uiItem)
		{
			Reset();

			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;

			cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);

			// With ControlType 2, the joystick stays hidden until pressed and then appears at the
			// touch point.
			if (PlayerInformation.SharedInformation.ControlType == 2)
			{
				Parent.SetActive(false);
			}
		}
	}

	public void OnDisable()
	{
		if (uiItem)
		{
			Reset();

			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
	}

	public void ButtonDown()
	{
		IsPressed = true;

		if (PlayerInformation.SharedInformation.ControlType == 2)
		{
			var pos = cam.ScreenToWorldPoint(new Vector3(uiItem.Touch.position.x, uiItem.Touch.position.y, 1));
			Parent.SetActive(true);
			Parent.transform.position = pos;
		}
	}

	public void ButtonRelease()
	{
		Reset();

		if (PlayerInformation.SharedInformation.ControlType == 2)
		{
			Parent.SetActive(false);
		}
	}

	public Vector2 GetPosition()
	{
		return position;
	}

	private void Reset()
	{
		IsPressed = false;
		position = Vector2.zero;
		joystick.transform.localPosition = Vector3.zero;
		delta = Vector2.zero;
	}

	/// <summary>
	/// Every frame without a press resets the knob, so the released output is always zero.
	/// </summary>
	public void Update()
	{
		if (IsPressed)
		{
			if (tk2dUIManager.Instance != null)
			{
				var pos = cam.ScreenToWorldPoint(new Vector3(uiItem.Touch.position.x, uiItem.Touch.position.y, 1));

				//move joystick to position
				joystick.transform.position = pos;

				//clamp joystick inside designated area
				joystick.transform.localPosition = new Vector3(joystick.transform.localPosition.x, joystick.transform.localPosition.y, 0);
				// z is zeroed first so only x and y count toward the clamp. With radius 1, a local
				// (2,0) becomes (1,0), and position reads (1,0).
				joystick.transform.localPosition = Vector3.ClampMagnitude(joystick.transform.localPosition, radius);


				//delta for joystick
				if (uiItem.Touch.deltaTime != 0)
					delta = uiItem.Touch.deltaPosition * Time.deltaTime / uiItem.Touch.deltaTime;

				//return the position relative to the designated area
					position.x = joystick.transform.localPosition.x / radius;
					position.y = joystick.transform.localPosition.y / radius;
				lastTouchId = uiItem.Touch.fingerId;

			}
			else
			{
				// Without a UI manager the touch cannot be read, so the joystick is reset.
				Reset();
			}
		}
		else
		{
			Reset();
		}
	}
}
