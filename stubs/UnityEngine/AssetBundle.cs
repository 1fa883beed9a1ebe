// Stand-in for the Unity engine's AssetBundle: a pack file is a zip archive of named entries. Text
// entries load as TextAsset; images and sounds as blank textures and clips named after the entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly string[] s_Text = { ".txt", ".xml", ".json", ".bytes", ".csv" };
        static readonly string[] s_Sound = { ".mp3", ".wav", ".ogg" };
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Null when the data is not a zip archive.</summary>
        public static AssetBundle LoadFromMemory(byte[] data)
        {
            if (data == null) return null;
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/")) continue;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            using (Stream s = entry.Open()) s.CopyTo(ms);
                            bundle.m_Entries[entry.FullName] = ms.ToArray();
                        }
                    }
                }
                return bundle;
            }
            catch (InvalidDataException) { return null; }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
        }

        /// <summary>
        /// Gives entry names as stored in the archive, whereas Unity gives lowercase asset paths.
        /// </summary>
        public string[] GetAllAssetNames() { return m_Entries.Keys.ToArray(); }

        public bool Contains(string name) { return Find(name) != null; }

        string Find(string name)
        {
            if (m_Entries.ContainsKey(name)) return name;
            return m_Entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.ChangeExtension(k, null), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The entry of that name (with or without its extension), or null.</summary>
        public Object LoadAsset(string name)
        {
            string key = m_Destroyed ? null : Find(name);
            if (key == null) return null;
            string ext = Path.GetExtension(key).ToLowerInvariant();
            string assetName = Path.GetFileNameWithoutExtension(key);
            if (s_Text.Contains(ext)) return new TextAsset(m_Entries[key]) { name = assetName };
            if (s_Sound.Contains(ext)) return new AudioClip { name = assetName };
            // Any other extension gives a blank Texture2D, whereas Unity gives the asset of its
            // stored type.
            return new Texture2D { name = assetName };
        }

        public Object LoadAsset(string name, Type type)
        {
            Object asset = LoadAsset(name);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        /// <summary>
        /// unloadAllLoadedObjects is ignored, so assets already loaded stay usable, whereas Unity,
        /// given true, destroys them too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { m_Entries.Clear(); m_Destroyed = true; }
    }
}
