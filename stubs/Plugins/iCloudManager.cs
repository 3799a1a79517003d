// Stand-in for Prime31's iCloudManager (iOS iCloud plug-in): its events; the store's folder is watched
// every frame while the game listens, and files whose time changed are reported.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class iCloudManager {
    public class iCloudDocument {
        public string filename;
        public bool isDownloaded;
    }

    // The account and entitlements never change here, so these two are never raised.
    public static event Action ubiquityIdentityDidChangeEvent;
    public static event Action entitlementsMissingEvent;

    static Action<List<iCloudDocument>> updated;
    static Dictionary<string, DateTime> listed; // file -> write time when last looked at
    static GameObject watcher;

    static iCloudManager() {
        Host.resetting += () => {
            ubiquityIdentityDidChangeEvent = null;
            entitlementsMissingEvent = null;
            updated = null;
            listed = null;
            watcher = null;
        };
    }

    public static event Action<List<iCloudDocument>> documentStoreUpdatedEvent {
        add {
            updated += value;
            if (watcher == null) {
                watcher = new GameObject("~iCloud");
                watcher.AddComponent<Watcher>();
                UnityEngine.Object.DontDestroyOnLoad(watcher);
            }
        }
        remove { updated -= value; }
    }

    class Watcher : MonoBehaviour {
        void Update() {
            if (updated != null) Check();
        }
    }

    // The first look only notes the files; later looks report the new and rewritten ones.
    static void Check() {
        bool first = listed == null;
        if (first) listed = new Dictionary<string, DateTime>();
        List<iCloudDocument> changed = new List<iCloudDocument>();
        foreach (string path in P31CloudFile.listAllFiles()) {
            DateTime time = File.GetLastWriteTimeUtc(path);
            DateTime before;
            if (listed.TryGetValue(path, out before) && before == time) continue;
            listed[path] = time;
            if (!first) {
                iCloudDocument doc = new iCloudDocument();
                doc.filename = Path.GetFileName(path);
                doc.isDownloaded = true;
                changed.Add(doc);
            }
        }
        if (changed.Count > 0) updated(changed);
    }
}
