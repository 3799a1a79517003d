// Stand-in for UnityEngine.PlayerPrefs (Unity engine): keys and values kept in PlayerPrefs.txt in
// the data folder (GAME_DATA_DIR), one "key<TAB>value" a line, written at every change. The cache
// is read again after a host reset.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
    public static class PlayerPrefs {
        static Dictionary<string, string> cache;

        static PlayerPrefs() {
            Host.resetting += () => cache = null;
        }

        static string FilePath { get { return Path.Combine(Settings.dataDir, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Prefs {
            get {
                if (cache == null) {
                    cache = new Dictionary<string, string>();
                    if (File.Exists(FilePath)) {
                        foreach (string line in File.ReadAllLines(FilePath)) {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) {
                                cache[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return cache;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static int GetInt(string key) {
            string text;
            int value;
            if (Prefs.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
                return value;
            }
            return 0;
        }

        public static void SetInt(string key, int value) {
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Settings.dataDir);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Prefs) {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            // Unity keeps changes in memory until PlayerPrefs.Save or quit, but this stub rewrites
            // the whole file on every SetInt, so it needs no Save call.
            File.WriteAllLines(FilePath, lines);
        }
    }
}
