// Stand-in for UnityEngine.Application (Unity 4 engine): the app's folders and language from the
// settings, level loading through the host, and screenshots as blank PNG files of the screen's size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
    public static class Application {
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        internal static void Reset() {
            targetFrameRate = -1;
        }

        // The GAME_DATA_DIR folder, made if missing.
        public static string persistentDataPath {
            get {
                Directory.CreateDirectory(Settings.dataDir);
                return Settings.dataDir;
            }
        }

        // The game's own data beside the program.
        public static string dataPath {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        // The GAME_LANGUAGE setting, Unknown when it names no language.
        public static SystemLanguage systemLanguage {
            get {
                SystemLanguage language;
                return Enum.TryParse(Settings.language, true, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL: " + url);
        }

        // Clears the scene but for DontDestroyOnLoad objects, has the host build the level again,
        // then sends OnLevelWasLoaded.
        public static void LoadLevel(int index) {
            Scene.LoadLevel(index);
        }

        // Nothing is drawn, so the shot is a black PNG of the screen's size times superSize (0 and
        // 1 both give the screen's size, as in Unity). The caller makes the folder.
        public static void CaptureScreenshot(string filename, int superSize) {
            int scale = Math.Max(1, superSize);
            File.WriteAllBytes(filename, BlankPng(Screen.width * scale, Screen.height * scale));
        }

        static byte[] BlankPng(int width, int height) {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;   // 8 bits a channel, RGB, no interlace
            header[9] = 2;
            Chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true)) {
                byte[] row = new byte[1 + width * 3];   // filter byte 0, then black pixels
                for (int y = 0; y < height; y++) {
                    z.Write(row, 0, row.Length);
                }
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data) {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) {
                head[4 + i] = (byte)type[i];
            }
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++) {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            png.Write(tail, 0, 4);
        }

        static void BigEndian(byte[] b, int at, int v) {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
