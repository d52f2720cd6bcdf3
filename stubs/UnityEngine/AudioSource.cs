// Stand-in for the Unity engine: AudioSource, which plays a clip for its length in unscaled time (no sound is made).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> _sounding = new List<AudioSource>();
        private bool _playing;
        private bool _paused;
        private float _time;
        private float _oneShotLeft;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool ignoreListenerPause { get; set; }

        private bool Frozen => _paused || (AudioListener.pause && !ignoreListenerPause);

        // False once the clip has run out, after Stop, and while paused (Pause or AudioListener.pause).
        public bool isPlaying => (_playing || _oneShotLeft > 0f) && !Frozen && isActiveAndEnabled;

        public float time { get => _time; set => _time = value; }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip == null)
                return;
            _playing = true;
            _paused = false;
            _time = 0f;
            Sound();
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot != null && isActiveAndEnabled)
            {
                _oneShotLeft = Math.Max(_oneShotLeft, oneShot.length);
                Sound();
            }
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            _time = 0f;
            _oneShotLeft = 0f;
        }

        public void Pause() { _paused = true; }
        public void UnPause() { _paused = false; }

        private void Sound()
        {
            if (!_sounding.Contains(this))
                _sounding.Add(this);
        }

        // Each frame: sounding sources move on by the unscaled time unless paused; a source whose
        // object is switched off or destroyed stops.
        internal static void Advance(float unscaledDelta)
        {
            foreach (var source in _sounding.ToArray())
            {
                if (source._destroyed || !source.isActiveAndEnabled)
                    source.Stop();
                else if (!source.Frozen)
                {
                    source._oneShotLeft = Math.Max(0f, source._oneShotLeft - unscaledDelta);
                    if (source._playing)
                    {
                        source._time += unscaledDelta;
                        float length = source.clip != null ? source.clip.length : 0f;
                        if (source._time >= length - 1e-4f && source.loop && length > 0f)
                            source._time %= length;
                        else if (source._time >= length - 1e-4f)
                            source.Stop();
                    }
                }
                if (!source._playing && source._oneShotLeft <= 0f)
                    _sounding.Remove(source);
            }
        }
    }
}
