using UnityEngine;

public class FurnanceController : MonoBehaviour, IClickable
{
    private bool _canOpen = true;
    private MasterAudioSource _source;

    public string[] Items;
    public AudioClip Audio;
    public GameTrigger OpenTrigger;

	// Use this for initialization
	void Start ()
	{
	    _source = GetComponent<MasterAudioSource>();
	}

    public void PlaySound(AudioClip clip)
    {
        _source.Play(clip);
    }

    public void Click()
    {
        // If any required item is missing, or the furnace already opened, nothing is consumed.
        if(!_canOpen || !PlayerInventory.Inventory.HasItems(Items))
        {
            return;
        }

        // Items are used up on the click that passes the check, which fires the trigger and sound.
        for (int i = 0; i < Items.Length; i++)
        {
            PlayerInventory.Inventory.UseItem(Items[i]);
        }

        // OpenTrigger is optional.
        if (OpenTrigger != null)
        {
            OpenTrigger.Invoke();
        }
        PlaySound(Audio);
        _canOpen = false;
    }
}
