// Stand-in for Unity's Resources (engine not in the repo): assets the host registered by path; missing art comes back as a blank placeholder, a missing prefab as null.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        /// Untyped: a missing path gives a blank Texture2D (so "as GameObject" is still null).
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = Norm(path);
            if (Engine.assets.TryGetValue(path, out var asset) && asset)
            {
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                if (systemTypeInstance == typeof(Sprite) && asset is Texture2D tex) return Placeholder(path, "sprite", () => SpriteOf(tex));
            }
            // Unity gives null for a path with no asset; here sprite, clip and texture requests
            // get a blank placeholder, cached per path and kind.
            if (systemTypeInstance == typeof(Sprite)) return Placeholder(path, "sprite", () => SpriteOf(BlankTexture(path)));
            if (systemTypeInstance == typeof(AudioClip)) return Placeholder(path, "clip", () => AudioClip.Create(LastName(path), 44100, 1, 44100, false));
            if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) return Placeholder(path, "texture", () => BlankTexture(path));
            return null;
        }
        public static Object[] LoadAll(string path)
        {
            path = Norm(path);
            return Engine.assets.Where(kv => kv.Value && (path == "" || kv.Key.Equals(path, StringComparison.OrdinalIgnoreCase) || kv.Key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase)))
                .OrderBy(kv => LastName(kv.Key), StringComparer.Ordinal).Select(kv => kv.Value).ToArray();
        }
        /// <summary>
        /// Nothing is unloaded here and the returned operation is already done; Unity frees assets
        /// that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Done();

        internal static void Register(string path, Object asset) => Engine.assets[Norm(path)] = asset;
        internal static void Reset() => placeholders.Clear();

        static string LastName(string path) => path.Substring(path.LastIndexOf('/') + 1);
        static Texture2D BlankTexture(string path) => (Texture2D)Placeholder(path, "texture", () => new Texture2D(64, 64) { name = LastName(path) });
        static Sprite SpriteOf(Texture2D tex) => Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        static Object Placeholder(string path, string kind, Func<Object> make)
        {
            if (!placeholders.TryGetValue(kind + ":" + path, out var o)) placeholders[kind + ":" + path] = o = make();
            return o;
        }
    }
}
