// Stand-in for the Unity engine: LayerMask, a bit per layer, and the layer names (built-in and host-registered).
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] _names = new string[32];
        private int _mask;

        static LayerMask()
        {
            _names[0] = "Default";
            _names[1] = "TransparentFX";
            _names[2] = "Ignore Raycast";
            _names[4] = "Water";
            _names[5] = "UI";
        }

        public int value { get => _mask; set => _mask = value; }

        public static implicit operator int(LayerMask mask) { return mask._mask; }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { _mask = intVal };
        }

        // -1 for a name no layer has.
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(_names, layerName);
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? _names[layer] ?? "" : ""; }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }

        internal static void Register(string name, int layer) { _names[layer] = name; }
    }
}
