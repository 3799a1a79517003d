// Stand-in for UnityEngine.SystemInfo (Unity engine): the device's id and model come from the
// settings GAME_DEVICE_ID and GAME_DEVICE_MODEL.
namespace UnityEngine {
    public static class SystemInfo {
        public static string deviceUniqueIdentifier { get { return Settings.deviceId; } }
        public static string deviceModel { get { return Settings.deviceModel; } }
    }
}
