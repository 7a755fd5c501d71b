// Stand-in for the engine's UnityEngine.Resources: a data asset (ScriptableObject) is read from
// Resources/<path>.json beside the program; art (Sprite, AudioClip, GameObject, ...) is a blank
// placeholder named after its path. The same path gives the same object, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        /// <summary>The folder that holds the data assets (Resources/ beside the program).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object found))
            {
                return found;
            }
            Object asset = Create(path, type);
            if (asset != null)
            {
                loaded[(path, type)] = asset;
            }
            return asset;
        }

        private static Object Create(string path, Type type)
        {
            string name = Path.GetFileName(path);
            string file = Path.Combine(Root, path + ".json");
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                if (!File.Exists(file))
                {
                    return null;
                }
                string json = File.ReadAllText(file);
                Type assetType = type == typeof(Object) ? null : type;
                if (assetType == null)
                {
                    return null;
                }
                ScriptableObject so = ScriptableObject.CreateInstance(assetType);
                JsonUtility.FromJsonOverwrite(json, so);
                so.name = name;
                return so;
            }
            if (type == typeof(GameObject))
            {
                GameObject g = new GameObject(name);
                Engine.Unregister(g);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject g = new GameObject(name);
                Engine.Unregister(g);
                return g.AddComponent(type);
            }
            Object art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            return art;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
