// Stand-in for the Unity engine (Resources): assets are registered by path (Resources.Register); nothing is read from disk.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            Assets[path] = asset;
        }

        public static void Clear()
        {
            Assets.Clear();
        }

        public static Object Load(string path)
        {
            return path != null && Assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing, and the operation is already finished, whereas Unity's completes on
            // a later frame.
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
