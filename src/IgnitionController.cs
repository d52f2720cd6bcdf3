/*
 * Runs a touch minigame. When triggered, it hides the direction controls and fades in a dark
 * overlay and a circle. It then counts each time the first touch moves from outside the circle of
 * Radius around CircleCenter to inside it. Each entry emits particles. Reaching the target count
 * fades the overlay out, unblocks player input and resets the direction controls. Update does
 * nothing until StartAction sets _started.
 */
using System;
using UnityEngine;

public class IgnitionController : MonoBehaviour, IUniversalAction, IGameAction<EmptyParameter>
{
	public tk2dSprite BlackSprite;
	public TapController PlayerController;
	public ParticleSystem IgnitionSystem;

	public DirectionController DirectionController;

	public tk2dSprite CircleSprite;

	public Vector2 CircleCenter;

	public float Radius = 1.75f;

	private int _count;
	private int _targetCount;
	private bool _started;


	/// <summary>
	/// Remembers whether the last touch point was inside the circle, so only an outside-to-inside
	/// crossing counts and a finger resting inside counts once.
	/// </summary>
	private bool _inside;

	void Start ()
	{
		BlackSprite.gameObject.SetActive(false);
		CircleCenter = new Vector2(0f, 0f);
	}
	

	void Update () 
	{
		if (_started)
		{
			Swipe();
		}
	}

	public void StartAction (int targetCount)
	{
		if(_started)
		{
			return;
		}
		_started = true;
		_targetCount = targetCount;

		DirectionController.Hide(() =>
		{
			BlackSprite.gameObject.SetActive(true);
			StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
			                                              {
				CircleSprite.color = new Color(1f, 1f, 1f, f);
				BlackSprite.color = new Color(1f, 1f, 1f, f);
			}, 0f, 0.95f, 1f, () =>
			                                              {
				// Entries made while the overlay was still fading in are discarded here, because
				// _started is already true and Update has been counting them.
				_count= 0;
				PlayerController.Block(true);
			}));
		});
	}

	public void IncrementGoodAction()
	{
		_count++;
		IgnitionSystem.Emit(30);
		if(_count >= _targetCount)
		{
			CompleteAction();
		}
	}

	public void CompleteAction()
	{
		_started = false;

		StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
		                                              {
			CircleSprite.color = new Color(1f, 1f, 1f, f);
			BlackSprite.color = new Color(1f, 1f, 1f, f);
		}, 0.95f, 0f, 1f, () =>
		                                              {
			BlackSprite.gameObject.SetActive(false);
			PlayerController.Block(false);
		}));

		DirectionController.Reset();
	}

	#region IUniversalAction implementation

	public Type ActionType
	{
		get
		{
			return typeof(EmptyParameter);
		}
	}

	public void Invoke(ITriggerParameter<EmptyParameter> parameter)
	{
		// Triggering through the universal action always asks for ten entries.
		StartAction(10);
	}

	#endregion


	public void Swipe ()
	{
		if(Input.touches.Length > 0)
		{
			var touch = Input.GetTouch(0);
			// The point is taken relative to the camera position, so with CircleCenter at (0,0)
			// from Start the circle sits at the centre of the view.
			var point = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(touch.position) -
				tk2dCamera.Instance.ScreenCamera.transform.position;

			if(_inside)
			{
				if(!CheckPointInside(point))
				{
					_inside = false;
				}
			}
			else
			{
				if(CheckPointInside(point))
				{
					_inside = true;

					IncrementGoodAction();
				}
			}
		}
	}

	private bool CheckPointInside (Vector2 point)
	{
		var xCord = (point.x - CircleCenter.x) * (point.x - CircleCenter.x);
		var yCord = (point.y - CircleCenter.y) * (point.y - CircleCenter.y);

		// Compares squared distances to avoid a square root; for example, point (1,1) gives 2,
		// which is below 1.75² = 3.0625, so it counts as inside.
		return (xCord + yCord) < (Radius * Radius);
	}
}
