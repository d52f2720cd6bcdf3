// Stand-in for the Unity engine: Resources, the assets shipped in the build (Resources/<name>.json beside the binaries).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() }
        };

        // The file's "$type" names the class; its other properties fill the public fields of that name.
        public static Object Load(string path)
        {
            Object asset;
            if (_loaded.TryGetValue(path, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            using (var document = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var root = document.RootElement;
                var type = FindType(root.GetProperty("$type").GetString());
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
                foreach (var property in root.EnumerateObject())
                {
                    // Only public instance fields are filled, and JSON properties without a
                    // matching field are skipped. Unity also restores private fields marked
                    // SerializeField.
                    var field = type.GetField(property.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (field != null)
                        field.SetValue(asset, JsonSerializer.Deserialize(property.Value.GetRawText(), field.FieldType, _options));
                }
            }
            _loaded[path] = asset;
            return asset;
        }

        private static Type FindType(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(name);
                if (type != null)
                    return type;
            }
            throw new TypeLoadException("Resources: no class named " + name);
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfTypeAll(type); }

        // Done at the end of the frame.
        public static AsyncOperation UnloadUnusedAssets() { return Engine.RequestUnload(); }
    }
}
