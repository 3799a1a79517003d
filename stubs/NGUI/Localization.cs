// Stand-in for NGUI's Localization (NGUI 3.x): looks keys up in the game's Localization.txt (NGUI's CSV form).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Localization {
    public static string language = "English";

    static Dictionary<string, string[]> mDictionary; // key -> one value per language
    static string[] mLanguages;

    static Localization() {
        Host.resetting += () => { language = "English"; };
    }

    public static bool Exists(string key) {
        return key != null && Dictionary().ContainsKey(key);
    }

    // The value in the current language (English for a language the file lacks), or the key when it is missing.
    public static string Get(string key) {
        string[] vals;
        if (key == null || !Dictionary().TryGetValue(key, out vals)) return key;
        return vals[Math.Max(0, Array.IndexOf(mLanguages, language))];
    }

    // Read once from the program's folder: "KEY,English,French,..." then one key a row, cells split at commas.
    static Dictionary<string, string[]> Dictionary() {
        if (mDictionary != null) return mDictionary;
        mDictionary = new Dictionary<string, string[]>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))) {
            if (line.Length == 0) continue;
            string[] cells = line.Split(',');
            string[] vals = new string[cells.Length - 1];
            Array.Copy(cells, 1, vals, 0, vals.Length);
            if (mLanguages == null) mLanguages = vals;
            else mDictionary[cells[0]] = vals;
        }
        return mDictionary;
    }
}
