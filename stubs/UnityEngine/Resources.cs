// Stand-in for UnityEngine.Resources: there are no asset files, so every path answers a blank
// placeholder (a Sprite or Material named after the path, or a placeholder prefab named after its
// last segment). The same path and type give the same asset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        // Frames a sprite sheet answers to LoadAll (the splash animation uses 4).
        private const int SHEET_FRAMES = 8;

        internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            Object asset;
            if (!s_assets.TryGetValue(key, out asset) || !asset)
            {
                if (systemTypeInstance == typeof(GameObject))
                {
                    asset = GameObject._Placeholder(path.Substring(path.LastIndexOf('/') + 1), false);
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    asset.name = path;
                }
                s_assets[key] = asset;
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            T[] all = new T[SHEET_FRAMES];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = Load<T>(path + "_" + i);
            }
            return all;
        }
    }
}
