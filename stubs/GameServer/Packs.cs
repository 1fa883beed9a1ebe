// The game's server stand-in: the machines' resource packs. A pack is the zip file the client downloads from
// root/base@rs + the machine's res (http://127.0.0.1:PORT/res/<Name>.zip), saves as ms2/<name>.ab and opens as an
// asset bundle (the engine stand-in reads a zip of named entries, found by name with or without extension).
// Each pack is built in memory, when asked, from the folder Packs/<Name>/ beside this assembly (GameServer.csproj
// copies Packs/** to the output): one entry per file, named as the file relative to the machine folder.
//
// What a machine folder holds (see Packs/README.md for the names and the code that asks for them):
//   SlotsSet.xml  SlotsMachineDB.ReadSlotsConfig's settings (F_GetStringInResPack(name, "SlotsSet")), plainest form;
//   *.png         the textures the game asks the pack for by a fixed name (a blank 1x1 PNG each);
//   *.wav         the sounds it asks for by a fixed name (a few samples of silence each).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GameServer
{
    public static class Packs
    {
        /// <summary>Where the packs' URLs start: root/base@rs is "http://HOST" + this.</summary>
        public const string UrlPath = "/res/";

        /// <summary>The Packs folder beside the GameServer assembly (the build output, or a test's output, which
        /// gets the referenced project's copied files too).</summary>
        public static string DefaultFolder
        {
            get
            {
                string dir = Path.GetDirectoryName(typeof(Packs).Assembly.Location);
                return Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "Packs");
            }
        }

        /// <summary>The machine name a pack URL path asks for ("/res/JungleWild.zip" -> "JungleWild"), or null when
        /// the path is not a pack's.</summary>
        public static string NameFromPath(string path)
        {
            if (path == null || !path.StartsWith(UrlPath, StringComparison.Ordinal)) return null;
            string file = path.Substring(UrlPath.Length);
            if (!file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)) return null;
            string name = file.Substring(0, file.Length - 4);
            if (name.Length == 0 || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.Contains("..")) return null;
            return name;
        }

        /// <summary>The machine's folder under packsFolder (its name matched without regard to case), or null.</summary>
        public static string FindFolder(string packsFolder, string name)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(packsFolder) || !Directory.Exists(packsFolder)) return null;
            string exact = Path.Combine(packsFolder, name);
            if (Directory.Exists(exact)) return exact;
            foreach (string dir in Directory.GetDirectories(packsFolder))
                if (string.Equals(Path.GetFileName(dir), name, StringComparison.OrdinalIgnoreCase)) return dir;
            return null;
        }

        /// <summary>The zip of the machine folder's files (entries named by their path relative to the folder,
        /// '/'-separated, in ordinal order), or null when packsFolder has no folder of that name.</summary>
        public static byte[] Build(string packsFolder, string name)
        {
            string folder = FindFolder(packsFolder, name);
            if (folder == null) return null;
            List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            foreach (string f in files)
                entries.Add(new KeyValuePair<string, string>(Path.GetRelativePath(folder, f).Replace('\\', '/'), f));
            entries.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (KeyValuePair<string, string> e in entries)
                    {
                        ZipArchiveEntry entry = zip.CreateEntry(e.Key, CompressionLevel.Optimal);
                        entry.LastWriteTime = File.GetLastWriteTime(e.Value);
                        using (Stream to = entry.Open())
                        using (FileStream from = File.OpenRead(e.Value))
                            from.CopyTo(to);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>The entry names of a pack's zip bytes, for a look at what a pack holds.</summary>
        public static List<string> EntryNames(byte[] zipBytes)
        {
            List<string> names = new List<string>();
            using (ZipArchive zip = new ZipArchive(new MemoryStream(zipBytes), ZipArchiveMode.Read))
                foreach (ZipArchiveEntry e in zip.Entries) names.Add(e.FullName);
            return names;
        }
    }
}
