// Stand-in for UnityEngine.Resources: assets by path, filled by the stand-in asset loader (assets/ JSON files).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // The loader that finds an asset not loaded yet; set by the asset loader.
        public static Func<string, Object> Loader;

        public static void Add(string path, Object asset) => _assets[path] = asset;

        public static IEnumerable<string> Paths => _assets.Keys;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!_assets.TryGetValue(path, out var asset) && Loader != null)
            {
                asset = Loader(path);
                if (asset != null) _assets[path] = asset;
            }

            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        public static Object[] LoadAll(string path, Type type)
        {
            var prefix = path.TrimEnd('/');
            return _assets.Where(p => prefix.Length == 0 || p.Key.Equals(prefix, StringComparison.OrdinalIgnoreCase) ||
                                      p.Key.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase))
                .Select(p => p.Value is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : p.Value)
                .Where(a => a != null && type.IsInstanceOfType(a))
                .ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The request completes before it is returned, so its asset is already set; Unity's
            // request finishes over later frames.
            var request = new ResourceRequest { asset = Load<T>(path) };
            request.Complete();
            return request;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            _assets.Values.OfType<T>().Concat(Object.FindObjectsOfType<T>(true)).Distinct().ToArray();

        /// <summary>
        /// This stub does nothing here, while Unity frees the asset's loaded data.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>
        /// Nothing is freed, and the operation is done at once.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
