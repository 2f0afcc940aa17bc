// Stand-in for the Unity engine's platform services: Input, Time, Debug, Application, PlayerPrefs
// and WWW. The host sets the pointer, keys and reachability; PlayerPrefs live in memory; WWW reads
// file:// and http:// URLs and decodes PNG and JPEG with StbImageSharp.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>The mouse only: button 0 held or not, and its screen position.</summary>
    public static class Input
    {
        internal static bool held, wasHeld, down, up;
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            keys.Clear();
            keys.UnionWith(pending);
            pending.Clear();
        }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        /// <summary>Fixed, and a power of two so that whole seconds add up exactly.</summary>
        public static float deltaTime => 1f / 32;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>The URLs asked for, for the host to read.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath { get; } = Directory.CreateTempSubdirectory("player").FullName;
        public static bool isEditor => false;
        public static void OpenURL(string url) => openedURLs.Add(url);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    /// <summary>Loads the whole URL when made, so it is done by the next frame.</summary>
    public class WWW : CustomYieldInstruction
    {
        private readonly byte[] bytes;
        /// <summary>Null when the URL was read, else why it was not.</summary>
        public string error { get; }

        public WWW(string url)
        {
            try
            {
                bytes = url.StartsWith("file://") ? File.ReadAllBytes(new System.Uri(url).LocalPath)
                    : new HttpClient().GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (System.Exception e) { bytes = new byte[0]; error = e.Message; }
        }

        public void Dispose() { }

        /// <summary>Replaces the texture's size and pixels with the decoded image, bottom row first.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes.Length == 0) return;
            var image = StbImageSharp.ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            texture.Reinitialize(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    texture.SetPixel(x, y, new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
                }
        }
    }
}
