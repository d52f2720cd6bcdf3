// Stand-in for the Unity engine: AnimationCurve and Keyframe, smooth between keys with flat tangents.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds only time and value. Unity's Keyframe also has in and out tangents and weights, so
    /// every key here is flat.
    /// </summary>
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }

    public class AnimationCurve
    {
        private readonly List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            if (keys != null)
            {
                foreach (Keyframe key in keys)
                {
                    AddKey(key);
                }
            }
        }

        // Keeps the keys sorted by time; a key at an existing time is refused (-1).
        public int AddKey(Keyframe key)
        {
            int index = 0;
            while (index < _keys.Count && _keys[index].time < key.time)
            {
                index++;
            }
            if (index < _keys.Count && _keys[index].time == key.time)
            {
                return -1;
            }
            _keys.Insert(index, key);
            return index;
        }

        public float Evaluate(float time)
        {
            if (_keys.Count == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            Keyframe last = _keys[_keys.Count - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (_keys[i].time < time)
            {
                i++;
            }
            Keyframe k0 = _keys[i - 1], k1 = _keys[i];
            float s = (time - k0.time) / (k1.time - k0.time);
            float s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (-2f * s3 + 3f * s2) * k1.value;
        }
    }
}
