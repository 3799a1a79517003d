// Stand-in host settings (not a Unity type): the environment variables that point a run or a test at
// its own folders and device values. Read at first use and again on Host.Reset().
using System;
using System.IO;

namespace UnityEngine {
    internal static class Settings {
        internal static string dataDir;      // GAME_DATA_DIR: Application.persistentDataPath, PlayerPrefs
        internal static string icloudDir;    // GAME_ICLOUD_DIR: the iCloud container folder
        internal static string deviceId;     // GAME_DEVICE_ID
        internal static string deviceModel;  // GAME_DEVICE_MODEL
        internal static string language;     // GAME_LANGUAGE: a SystemLanguage name
        internal static int seed;            // GAME_SEED: UnityEngine.Random's seed
        internal static string friends;      // GAME_FRIENDS: Game Center friends, "Name:value,..."

        static Settings() {
            Load();
        }

        internal static void Load() {
            dataDir = Path.GetFullPath(Get("GAME_DATA_DIR", "save"));
            icloudDir = Path.GetFullPath(Get("GAME_ICLOUD_DIR", "icloud"));
            deviceId = Get("GAME_DEVICE_ID", "local-device");
            deviceModel = Get("GAME_DEVICE_MODEL", "Desktop");
            language = Get("GAME_LANGUAGE", "English");
            seed = int.Parse(Get("GAME_SEED", "1"));
            friends = Get("GAME_FRIENDS", "");
        }

        static string Get(string name, string fallback) {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
