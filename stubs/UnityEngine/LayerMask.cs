// Stand-in for the Unity engine: LayerMask, a bit per layer, and the layer names the host registers.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] _names = new string[32];
        private int _mask;

        public int value => _mask;

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { _mask = intVal };
        }

        // -1 for a name no layer has.
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(_names, layerName);
        }

        internal static void Register(string name, int layer) { _names[layer] = name; }
    }
}
