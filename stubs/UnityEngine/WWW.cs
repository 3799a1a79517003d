// Stand-in for UnityEngine.WWW (Unity 4 engine): only the URL escaping the game calls; no download.
namespace UnityEngine {
    public class WWW {
        // Spaces become '+', other reserved characters %XX, as Unity does.
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}
