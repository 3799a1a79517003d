// Stand-in for Prime31's P31CloudFile (iOS iCloud plug-in): lists the document store's folder.
using System.IO;

public static class P31CloudFile {
    // Full paths of the files in the store.
    public static string[] listAllFiles() {
        return Directory.GetFiles(iCloudBinding.documentsDirectory());
    }
}
