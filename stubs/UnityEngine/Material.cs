// Stand-in for the Unity engine: Material, which keeps the shader values set on it by name.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps vector and float values by name with no shader, unlike Unity's materials.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public void SetVector(string name, Vector4 value) { _vectors[name] = value; }

        public Vector4 GetVector(string name)
        {
            Vector4 value;
            return _vectors.TryGetValue(name, out value) ? value : default(Vector4);
        }

        public void SetFloat(string name, float value) { _floats[name] = value; }

        public float GetFloat(string name)
        {
            float value;
            return _floats.TryGetValue(name, out value) ? value : 0f;
        }
    }
}
