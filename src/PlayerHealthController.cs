/*
 * Tracks player health with a regeneration delay, drives a pulsing overlay whose opacity follows
 * health, and handles death. Damage stops regeneration and records the time. Update turns
 * regeneration back on after RegenPause seconds without another hit, then heals at RegenPerSec up
 * to MaxHealth. The hit that takes health to zero blocks input, plays the Die animation, and two
 * seconds later pauses time and shows DieWindow.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;

public class PlayerHealthController : MonoBehaviour
{
	public float MaxHealth;
	public float CurrentHealth;

	public float RegenPerSec;
	public float RegenPause = 5f;

	public bool CanRegen;

	private float _damagedTime;

	public bool Dead
	{
		get
		{
			return CurrentHealth <= 0f;
		}
	}

	private Animator _animator;

	public tk2dSprite DamageSprite;

	private float _currentGUIHealth;

	private bool _pulseUp;

	private float _pulseOffset;
	public float PulseOffset;
	public float PulseSpeed;

	public AudioClip DamagedSound;
	public AudioClip RegenerateSound;

	public MasterAudioSource Source;

	public GameObject DieWindow;

	void Start ()
	{
		_animator = GetComponent<Animator>();

		DieWindow.SetActive(false);
	}

	void Update ()
	{
		if(TimeExtension.Paused == false)
		{
			// While healing below the maximum, RegenerateSound starts whenever nothing is playing;
			// while waiting to heal, DamagedSound replaces any other clip.
			if(CanRegen && Dead == false)
			{
				CurrentHealth += RegenPerSec * Time.deltaTime;
				if(CurrentHealth > MaxHealth)
				{
					CurrentHealth = MaxHealth;
				}
				else
				{
					if (Source.Playing == false)
					{
						Source.Play(RegenerateSound, true);
					}
				}
			}
			else
			{
				if(CurrentHealth < MaxHealth)
				{
					Debug.Log(Source.Playing);
					if (Source.Playing == false || Source.Source.clip != DamagedSound)
					{
						Source.Play(DamagedSound, true);
					}
				}
				// Example: after a hit at 10 seconds with RegenPause 5, healing resumes once more
				// than 5 seconds have passed, just after 15 seconds.
				if(Time.timeSinceLevelLoad - _damagedTime > RegenPause)
				{
					CanRegen = true;
				}
			}
		}

		// blood flashing
		if (CurrentHealth < MaxHealth)
		{
			if (_pulseUp)
			{
				_pulseOffset += Time.deltaTime * PulseSpeed;

				if (_pulseOffset > PulseOffset)
				{
					_pulseUp = false;
				}
			}
			else
			{
				_pulseOffset -= Time.deltaTime * PulseSpeed;

				if (_pulseOffset < -PulseOffset)
				{
					_pulseUp = true;
				}
			}

			// The shown value eases toward health plus a pulse offset that swings between
			// -PulseOffset and +PulseOffset, which makes the overlay flash.
			_currentGUIHealth = Mathf.Lerp(_currentGUIHealth, CurrentHealth + _pulseOffset, Time.deltaTime * 3);

			var color = DamageSprite.color;
			// Opacity uses a fixed scale of 100: a shown value of 40 gives an alpha of 0.6.
			color.a = (1f - _currentGUIHealth / 100f);
			DamageSprite.color = color;
		}
		else
		{
			// At full health the shown value keeps easing to MaxHealth, and the overlay is hidden once
			// it is within 0.05 of it.
			_currentGUIHealth = Mathf.Lerp(_currentGUIHealth, MaxHealth, Time.deltaTime * 3);
			if (Math.Abs(_currentGUIHealth - MaxHealth) < 0.05f)
			{
				var color = DamageSprite.color;
				color.a = 0;
				DamageSprite.color = color;
			}
		}

	}

	public bool Damage (float damage)
	{
		// The pulse resets only on the first hit after healing resumed, so repeated hits keep the
		// current flash going.
		if (CanRegen)
		{
			_pulseOffset = 0;
		}

		CanRegen = false;

		if(Dead == false)
		{
			CurrentHealth -= damage;

			_damagedTime = Time.timeSinceLevelLoad;

			// Only the hit that crosses zero runs this, because later calls skip the whole block
			// once Dead is true.
			if(Dead)
			{
				Debug.Log("Disable buttons");

				var tp = GetComponent<TapController>();
				tp.AvoidButton.gameObject.SetActive(false);
				tp.MoveJoystick.gameObject.SetActive(false);

				tp.Block(true);

				StartCoroutine(CoroutineDie());
			}
		}

		return Dead;
	}

	public IEnumerator CoroutineDie ()
	{
		_animator.SetTrigger("Die");

		yield return new WaitForSeconds(2);

		TimeExtension.Pause();

		DieWindow.SetActive(true);
	}

	public void Kill () {
		// Twice the current health always takes it below zero; for example, 10 health takes 20
		// damage and ends at -10.
		Damage(CurrentHealth * 2);
	}
}
