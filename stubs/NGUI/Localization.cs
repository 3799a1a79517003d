// Stand-in for NGUI's Localization (NGUI 3.x): looks keys up in the game's Localization.txt (NGUI's CSV form).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization {
    static Dictionary<string, string[]> mDictionary; // key -> one value per language
    static string[] mLanguages;
    static string mLanguage = "English";

    static Localization() {
        Host.resetting += () => { mDictionary = null; mLanguage = "English"; };
    }

    public static string language {
        get { return mLanguage; }
        set { mLanguage = value; }
    }

    public static bool Exists(string key) {
        return key != null && Dictionary().ContainsKey(key);
    }

    // The value in the current language (English when that cell is empty), or the key when it is missing.
    public static string Get(string key) {
        string[] vals;
        if (string.IsNullOrEmpty(key) || !Dictionary().TryGetValue(key, out vals)) return key;
        int i = Array.IndexOf(mLanguages, mLanguage);
        if (i >= 0 && i < vals.Length && vals[i].Length > 0) return vals[i];
        return vals.Length > 0 && vals[0].Length > 0 ? vals[0] : key;
    }

    // Read once from the program's folder: "KEY,English,French,..." then one key a row. No file, no keys.
    static Dictionary<string, string[]> Dictionary() {
        if (mDictionary != null) return mDictionary;
        mDictionary = new Dictionary<string, string[]>();
        mLanguages = new string[0];
        string path = Path.Combine(AppContext.BaseDirectory, "Localization.txt");
        if (!File.Exists(path)) return mDictionary;
        List<string[]> rows = ReadCsv(File.ReadAllText(path));
        if (rows.Count == 0) return mDictionary;
        mLanguages = new string[rows[0].Length - 1];
        Array.Copy(rows[0], 1, mLanguages, 0, mLanguages.Length);
        for (int r = 1; r < rows.Count; r++) {
            string[] row = rows[r];
            if (row[0].Length == 0) continue;
            string[] vals = new string[row.Length - 1];
            Array.Copy(row, 1, vals, 0, vals.Length);
            mDictionary[row[0]] = vals;
        }
        return mDictionary;
    }

    // Commas split fields; a quoted field may hold commas, line breaks and "" for a quote; \n is a line break.
    static List<string[]> ReadCsv(string text) {
        List<string[]> rows = new List<string[]>();
        List<string> row = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i <= text.Length; i++) {
            char c = i < text.Length ? text[i] : '\n';
            if (quoted) {
                if (c != '"') sb.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') sb.Append(text[++i]);
                else quoted = false;
            } else if (c == '"') {
                quoted = true;
            } else if (c == ',' || c == '\n') {
                row.Add(sb.ToString().Replace("\\n", "\n"));
                sb.Length = 0;
                if (c == '\n') {
                    if (row.Count > 1 || row[0].Length > 0) rows.Add(row.ToArray());
                    row.Clear();
                }
            } else if (c != '\r') {
                sb.Append(c);
            }
        }
        return rows;
    }
}
