// Stand-in for the Unity engine's textures, sprites, renderers, camera, animator, audio and particles.
// Textures hold real pixels; the rest is state only: nothing is drawn, played or animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Texture2D keeps a flat Color array that Sprite, SpriteRenderer and Image only reference, and
    /// Camera maps world to screen from Screen's fixed size.
    /// </summary>
    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

    /// <summary>Pixels row by row from the bottom; GetPixel and SetPixel repeat outside the texture.</summary>
    public class Texture2D : Object
    {
        private Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) => Reinitialize(width, height);

        public bool Reinitialize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        private int Index(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
        public Color GetPixel(int x, int y) => pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Check(x, y, blockWidth, blockHeight);
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            Check(x, y, blockWidth, blockHeight);
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
        }

        private void Check(int x, int y, int w, int h)
        {
            if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > width || y + h > height)
                throw new ArgumentException($"Texture rectangle is out of bounds ({x}, {y}, {w}, {h}) in {width}x{height}");
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Apply uploads the pixel changes to the GPU; pixels
        /// set here can be read back at once.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// Pivot and pixelsPerUnit are ignored here, whereas Unity uses them for the sprite's
        /// origin and its size in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable fields here, whereas Unity's Screen.width and height are read-only
        /// properties giving the current window size.
        /// </summary>
        public static int width = 720, height = 1280;
    }

    /// <summary>Orthographic, 100 pixels per world unit, centred on its position.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3((p.x - transform.position.x) * 100 + Screen.width / 2f, (p.y - transform.position.y) * 100 + Screen.height / 2f, p.z - transform.position.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3((p.x - Screen.width / 2f) / 100 + transform.position.x, (p.y - Screen.height / 2f) / 100 + transform.position.y, p.z + transform.position.z);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>The clips asked for with PlayOneShot, for the host to read.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    /// <summary>The renderer is not rebuilt: a capture is only recorded, for the host to read.</summary>
    public static class ScreenCapture
    {
        public static readonly List<string> captures = new List<string>();
        public static void CaptureScreenshot(string filename, int superSize) => captures.Add(filename);
    }
}
