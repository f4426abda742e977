// Stand-in for the Unity engine (UnityEngine), not Unity itself: console log, PlayerPrefs kept in
// a file, the application and device, and the value, texture, animation and audio types the
// scripts use. There is no renderer or sound: textures are blank and playback is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>
    /// Integer preferences, written to PlayerPrefs.txt under persistentDataPath on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('=');
                            values[parts[0]] = int.Parse(parts[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The file is rewritten on every SetInt, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit writes them.
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// The app's folders come from GAME_DATA_DIR, its package id from APP_IDENTIFIER.
    /// </summary>
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cricketquiz");
                return Directory.CreateDirectory(dir).FullName;
            }
        }

        public static string temporaryCachePath
        {
            get { return Directory.CreateDirectory(Path.Combine(persistentDataPath, "cache")).FullName; }
        }

        public static string identifier
        {
            get { return Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.cricketquiz"; }
        }

        /// <summary>
        /// Reachable when this machine has a network, or when GAME_SERVER routes the game's hosts to it.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                bool routed = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER"));
                return NetworkInterface.GetIsNetworkAvailable() || routed ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// No browser or store here: the URL is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            UnityHost.SendToAll("OnApplicationQuit");
            UnityHost.hasQuit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; in Unity, Screen.width and Screen.height give the current
        /// screen or window size in pixels.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// With IncludeFields, System.Text.Json writes public fields and public properties and
        /// skips private fields, whereas Unity's JsonUtility writes public fields and fields marked
        /// SerializeField and never writes properties.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    /// <summary>
    /// A texture of a given size; with no renderer its pixels stay blank.
    /// </summary>
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            Debug.Log("ReadPixels " + source.width + "x" + source.height + " (no renderer: blank)");
        }

        public void Apply()
        {
            Debug.Log("Texture2D.Apply " + width + "x" + height);
        }

        /// <summary>
        /// A real PNG of the texture's size, all white.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = Enumerable.Repeat((byte)255, width * 3 + 1).ToArray();
                row[0] = 0;
                for (int y = 0; y < height; y++)
                    zlib.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Reads the size from a PNG's header; anything else gives Unity's 8x8 error texture.
        /// </summary>
        internal static Texture2D FromImage(byte[] data, string name)
        {
            bool png = data != null && data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            // This fallback texture is blank, unlike the question-mark image Unity gives for data
            // it cannot decode.
            Texture2D texture = png ? new Texture2D(ReadBigEndian(data, 16), ReadBigEndian(data, 20)) : new Texture2D(8, 8);
            texture.name = name;
            return texture;
        }

        static void Chunk(Stream stream, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
                head[4 + i] = (byte)type[i];
            byte[] crc = new byte[4];
            BigEndian(crc, 0, (int)Crc(head.Skip(4).Concat(data)));
            stream.Write(head, 0, 8);
            stream.Write(data, 0, data.Length);
            stream.Write(crc, 0, 4);
        }

        static uint Crc(IEnumerable<byte> bytes)
        {
            uint crc = 0xffffffff;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            return crc ^ 0xffffffff;
        }

        static void BigEndian(byte[] buffer, int offset, int value)
        {
            for (int i = 0; i < 4; i++)
                buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }

        static int ReadBigEndian(byte[] buffer, int offset)
        {
            return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Only the texture's name is kept; the rect and pivot, which Unity uses to cut out and
        /// place the sprite, are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot);
        }
    }

    /// <summary>
    /// No animation engine: Play logs the state.
    /// </summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Debug.Log("Animator " + name + " plays " + stateName);
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept; Unity allocates a clip with that many samples, channels and that
        /// frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>
    /// No sound device: playback is logged.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            // A null clip throws here, whereas Unity's AudioSource.Play with no clip plays
            // nothing.
            Debug.Log("AudioSource plays " + clip.name);
        }

        public void Stop()
        {
            Debug.Log("AudioSource stops" + (clip != null ? " " + clip.name : string.Empty));
        }
    }
}
