// Stand-in for the Unity engine: AudioSource, which plays a clip for its length in unscaled time (no sound is made).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> _sounding = new List<AudioSource>();
        private bool _playing;
        private float _time;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool ignoreListenerPause { get; set; }

        private bool Frozen => AudioListener.pause && !ignoreListenerPause;

        // False once the clip has run out, after Stop, and while paused (AudioListener.pause).
        public bool isPlaying => _playing && !Frozen && isActiveAndEnabled;

        public float time => _time;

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
            _time = 0f;
            Sound();
        }

        public void Stop()
        {
            _playing = false;
            _time = 0f;
        }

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
                if (!source._playing)
                    _sounding.Remove(source);
            }
        }
    }
}
