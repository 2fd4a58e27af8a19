// Stand-in for Unity's downloads and asset bundles. http(s):// is read with HttpClient and file://
// from disk; a download finishes when it is made, and never while the device is not reachable.
// A bundle is a UTF-8 text file, one entry a line: "hash <bundle name> <32 hex digits>" (a manifest)
// or "scene <path>". The cache lives in memory, by URL and hash.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
        readonly byte[] bytes;
        AssetBundle bundle;

        public bool isDone { get; }
        public float progress => isDone ? 1 : 0;
        public AssetBundle assetBundle => bundle ??= bytes == null ? null : new AssetBundle(Encoding.UTF8.GetString(bytes));

        public WWW(string url)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;
            isDone = true;
            bytes = Fetch(url, out _);
        }

        WWW(byte[] cached)
        {
            isDone = true;
            bytes = cached;
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            string key = url + "#" + hash;
            if (cache.TryGetValue(key, out byte[] cached))
                return new WWW(cached);
            WWW download = new WWW(url);
            if (download.bytes != null)
                cache[key] = download.bytes;
            return download;
        }

        internal static byte[] Fetch(string url, out string error)
        {
            error = null;
            try
            {
                return url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : client.GetByteArrayAsync(url).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
                return null;
            }
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        readonly string[] lines = new string[0];

        public AssetBundle() { }
        internal AssetBundle(string text) { lines = text.Split('\n').Select(l => l.Trim()).ToArray(); }

        IEnumerable<string[]> Entries(string kind) => lines.Select(l => l.Split(' ')).Where(e => e[0] == kind && e.Length > 1);

        public string[] GetAllScenePaths() => Entries("scene").Select(e => e[1]).ToArray();
        /// <summary>
        /// Unload does nothing in this stub; Unity's Unload frees the bundle and, when the argument
        /// is true, also the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }

        /// <summary>
        /// Only the name "AssetBundleManifest" can give an object here, and any other name returns
        /// null, where Unity loads the named asset from the bundle.
        /// </summary>
        public Object LoadAsset(string name) =>
            name == "AssetBundleManifest" && Entries("hash").Any() ? new AssetBundleManifest(Entries("hash").Where(e => e.Length > 2).ToDictionary(e => e[1], e => Hash128.Parse(e[2]))) : null;
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> hashes;
        internal AssetBundleManifest(Dictionary<string, Hash128> hashes) { this.hashes = hashes; }
        public Hash128 GetAssetBundleHash(string assetBundleName) => hashes.TryGetValue(assetBundleName, out Hash128 hash) ? hash : default;
    }

    public struct Hash128
    {
        string hex;

        public static Hash128 Parse(string hashString) =>
            new Hash128 { hex = hashString != null && hashString.Length == 32 && hashString.All(Uri.IsHexDigit) ? hashString.ToLowerInvariant() : null };

        public override string ToString() => hex ?? new string('0', 32);
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        public bool isError { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public AsyncOperation Send()
        {
            AsyncOperation operation = new AsyncOperation();
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return operation;
            WWW.Fetch(url, out string message);
            error = message;
            isError = message != null;
            operation.isDone = true;
            return operation;
        }

        public void Dispose() { }
    }
}
