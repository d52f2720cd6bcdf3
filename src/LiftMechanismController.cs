/*
 * A one-shot clickable: once the player holds all Items, it uses them, fires OpenTrigger, plays
 * Audio and swaps the Activate and Deactivate objects.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LiftMechanismController : MonoBehaviour, IClickable
{
    public AudioClip Audio;

	public GameTrigger OpenTrigger;

	public GameObject [] Activate;

	public GameObject [] Deactivate;

	private MasterAudioSource _source;

	public string[] Items;

    private bool _canOpen = true;

	public void Start()
	{
		// _source is cached in Start, so PlaySound relies on Start having run before the first
		// click.
		_source = GetComponent<MasterAudioSource>();
	}
	
	public void PlaySound(AudioClip clip)
	{
		_source.Play(clip);
	}

    public void Click()
    {
        // Once the lift has opened, later clicks spend nothing.
        if (!_canOpen || !PlayerInventory.Inventory.HasItems(Items))
        {
            return;
        }

        for (int i = 0; i < Items.Length; ++i)
        {
            PlayerInventory.Inventory.UseItem(Items[i]);
        }

		if(OpenTrigger != null)
		{
			OpenTrigger.Invoke();
		}
		
		PlaySound(Audio);
		
		for(int i = 0; i < Activate.Length; ++i)
		{
			Activate[i].SetActive(true);
		}
		
		for(int i = 0; i < Deactivate.Length; ++ i)
		{
			Deactivate[i].SetActive(false);
		}
		
		// Cleared only after all effects have run, so the check above blocks every later click.
		_canOpen = false;
	}
}
