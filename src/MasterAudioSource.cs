using UnityEngine;

/// <summary>
/// Plays clips through the AudioSource on its object. Its source follows AudioListener.pause, so
/// SoundManager.PauseEffects pauses it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MasterAudioSource : MonoBehaviour
{
    private AudioSource _source;

    /// <summary>
    /// Fetched on first use, so callers may play from their own Awake.
    /// </summary>
    public AudioSource Source
    {
        get
        {
            if (_source == null)
            {
                _source = GetComponent<AudioSource>();
            }

            return _source;
        }
    }

    public bool Playing
    {
        get { return Source.isPlaying; }
    }

    public void Play(AudioClip clip)
    {
        Play(clip, false);
    }

    /// <summary>
    /// Starts the clip, or leaves it going when the source already plays it; restart starts it from
    /// its beginning even then. Looping is the caller's to set on Source.
    /// </summary>
    public void Play(AudioClip clip, bool restart)
    {
        if (!restart && Playing && Source.clip == clip)
        {
            return;
        }

        Source.clip = clip;
        Source.Play();
    }
}
