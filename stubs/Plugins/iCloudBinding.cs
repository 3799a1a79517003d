// Stand-in for Prime31's iCloudBinding (iOS iCloud plug-in): the folder set by GAME_ICLOUD_DIR is the document store.
using System.IO;
using UnityEngine;

public static class iCloudBinding {
    // The store is there when its folder is (it is made on first use).
    public static bool documentStoreAvailable() {
        return Directory.Exists(documentsDirectory());
    }

    public static string documentsDirectory() {
        Directory.CreateDirectory(Settings.icloudDir);
        return Settings.icloudDir.TrimEnd(Path.DirectorySeparatorChar);
    }

    // Every file in the folder is downloaded; a name that is not there is not.
    public static bool isFileDownloaded(string fileName) {
        return File.Exists(Path.Combine(documentsDirectory(), fileName));
    }
}
