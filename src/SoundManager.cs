using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound layer: one-shot effects, pause of effects, background tracks and mute.
/// Its objects live in the level, so a level change destroys them and they are made again when
/// needed.
/// </summary>
public static class SoundManager
{
    private const int MaxEffects = 5;
    private const string MuteKey = "SoundMute";

    private static readonly List<GameObject> _effects = new List<GameObject>();
    private static BackgroundPlayer _background;

    static SoundManager()
    {
        // The stored setting takes effect as soon as the game first touches sound.
        AudioListener.volume = IsMute ? 0f : 1f;
    }

    /// <summary>
    /// Stored in PlayerPrefs, so it stays across runs.
    /// </summary>
    public static bool IsMute
    {
        get { return PlayerPrefs.GetInt(MuteKey) == 1; }
        set
        {
            PlayerPrefs.SetInt(MuteKey, value ? 1 : 0);
            PlayerPrefs.Save();
            AudioListener.volume = value ? 0f : 1f;
        }
    }

    /// <summary>
    /// Plays the clip once from a new object at position (local to parent when one is given).
    /// While MaxEffects effects are playing, an effect that is not important is skipped.
    /// </summary>
    public static void PlayEffect(AudioClip clip, Vector3 position, Transform parent, bool important)
    {
        // Effects already ended or destroyed with their level no longer count.
        _effects.RemoveAll(e => e == null);
        if (_effects.Count >= MaxEffects && !important)
        {
            return;
        }

        var effect = new GameObject("SoundEffect");
        if (parent != null)
        {
            effect.transform.parent = parent;
            effect.transform.localPosition = position;
        }
        else
        {
            effect.transform.position = position;
        }

        var source = effect.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        effect.AddComponent<EffectRemover>().Source = source;

        _effects.Add(effect);
    }

    /// <summary>
    /// Forgets the effects of the level left behind.
    /// </summary>
    public static void ResetClipsCount()
    {
        _effects.Clear();
    }

    /// <summary>
    /// Pauses every source that does not ignore the listener's pause: effects and
    /// MasterAudioSources, not the background tracks.
    /// </summary>
    public static void PauseEffects()
    {
        AudioListener.pause = true;
    }

    public static void ResumeEffects()
    {
        AudioListener.pause = false;
    }

    /// <summary>
    /// Plays the tracks one after another and round again, also while effects are paused.
    /// </summary>
    public static void SetBackgroundTracks(AudioClip[] clips)
    {
        if (_background == null)
        {
            var player = new GameObject("BackgroundTracks");
            var source = player.AddComponent<AudioSource>();
            source.ignoreListenerPause = true;
            _background = player.AddComponent<BackgroundPlayer>();
            _background.Source = source;
        }

        _background.Clips = clips;
        _background.Index = 0;
        _background.PlayCurrent();
    }

    /// <summary>
    /// Removes its effect object once the clip has ended (not while paused).
    /// </summary>
    private class EffectRemover : MonoBehaviour
    {
        public AudioSource Source;

        private void Update()
        {
            if (!AudioListener.pause && !Source.isPlaying)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Moves to the next track when the current one stops.
    /// </summary>
    private class BackgroundPlayer : MonoBehaviour
    {
        public AudioSource Source;
        public AudioClip[] Clips;
        public int Index;

        public void PlayCurrent()
        {
            if (Clips == null || Clips.Length == 0)
            {
                Source.Stop();
                return;
            }

            Source.clip = Clips[Index];
            Source.Play();
        }

        private void Update()
        {
            if (!Source.isPlaying && Clips != null && Clips.Length > 0)
            {
                Index = (Index + 1) % Clips.Length;
                PlayCurrent();
            }
        }
    }
}
