/*
 * Checks a sequence of button Ids against Combination and opens the door or resets the buttons.
 * Each Click compares one Id with the entry at CurrentIndex. When the sequence is full, Open or
 * Reset runs as a coroutine after a one-second pause. Reset puts every button back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SecretDoorController : MonoBehaviour {

    public int[] Combination;
    public int CurrentIndex = 0;
    public bool Opened;
    private bool Correct = false;
    private Animator _animator;
    public SecretDoorButtonController[] Buttons;
    public ParticleSystem Particles;

	// Use this for initialization
	void Start ()
	{
	    _animator = GetComponent<Animator>();
	    Particles.Stop(true);
	}
	
	// Update is called once per frame
	void Update () {

        
	}

    private List<int> _clicked = new List<int>(); 
    public void Animate(int id)
    {
        // Each Id is recorded once, and nothing is recorded after the door is open.
        if (_clicked.Contains(id))
            return;

        if (Opened)
            return;
        _clicked.Add(id);
    }

    public void Click(int id)
    {
        // A click that arrives after the sequence is already full only starts another reset.
        if (CurrentIndex >= Combination.Length)
        {
            StartCoroutine(Reset());
            return;
        }

        // The first entry sets Correct when it matches; a later mismatch clears it. Example:
        // Combination {2,5,1} with clicks 2,5,1 leaves Correct true.
        if (CurrentIndex == 0)
        {
            if (id == Combination[CurrentIndex])
                Correct = true;
        }
        else
        {
            if (id != Combination[CurrentIndex])
                Correct = false;
        }
        CurrentIndex++;

        if (CurrentIndex >= Combination.Length)
        {
            if (Correct)
            {
                StartCoroutine(Open());
            }
            else
            {
                StartCoroutine(Reset());
            }
        }
    }

    public IEnumerator Reset()
    {
        yield return new WaitForSeconds(1f);

        // Runs one second after the last click, so the last press can still be seen before the
        // buttons reset.
        CurrentIndex = 0;
        _clicked.Clear();
        foreach (SecretDoorButtonController button in Buttons)
        {
            button.Reset();
        }
    }

    public IEnumerator Open()
    {
        yield return new WaitForSeconds(1f);

        Opened = true;
        _clicked.Clear();
        _animator.SetTrigger("Open");
        Particles.Play(true);
        // Particles play for 5 seconds after the door opens.
        yield return new WaitForSeconds(5f);
        Particles.Stop(true);
    }
}
