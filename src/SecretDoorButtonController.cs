/*
 * One button of a secret door combination. Click reports the button to the door with Animate,
 * plays the Press animation and sound, and then ignores further clicks until the door calls Reset.
 * OnClick instead passes the button's Id to the door's Click, which checks the combination.
 */
using UnityEngine;

public class SecretDoorButtonController : MonoBehaviour, IClickable
{
    public AudioClip Audio;

    public int Id;

    public SecretDoorController ParentController;

    private Animator _animator;
	// Use this for initialization
	void Start ()
	{
	    _animator = GetComponent<Animator>();
	    _source = GetComponent<AudioSource>();
	}

    public void Click()
    {
        // The flag blocks repeated presses until Reset clears it.
        if (_pressed)
            return;

        ParentController.Animate(Id);
        _animator.SetTrigger("Press");
        PlaySound(Audio);
        _pressed = true;
    }

    public void Reset()
    {
        _animator.SetTrigger("Reset");
        PlaySound(Audio);
        _pressed = false;
    }

	public void OnClick () {
	    ParentController.Click(Id);
	}

    private AudioSource _source;
    private bool _pressed;
    public void PlaySound(AudioClip clip)
    {
        _source.clip = clip;
        _source.Play();
    }
}
