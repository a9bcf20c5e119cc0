// Stand-in for the engine's sound, animation, particles, renderers, textures, WWW, GUI and Android bridge: device parts that record or print instead of playing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, minDistance = 1f, maxDistance = 500f, spread, pan;
        public bool mute, loop;
        public AudioRolloffMode rolloffMode;
        float startTime = -1f, pausedAt = -1f;

        // Plays for the clip's length, or until stopped when looping.
        public bool isPlaying
        {
            get { return clip != null && startTime >= 0f && pausedAt < 0f && (loop || Time.time - startTime < clip.length); }
        }

        /// <summary>
        /// No sound is made, and play state is only start and pause timestamps compared with
        /// Time.time.
        /// </summary>
        public void Play()
        {
            if (clip == null) return;
            if (pausedAt >= 0f) startTime += Time.time - pausedAt;
            else startTime = Time.time;
            pausedAt = -1f;
            if (!mute) Debug.Log("Play " + clip.name);
        }

        public void Stop() { startTime = -1f; pausedAt = -1f; }

        public void Pause() { if (isPlaying) pausedAt = Time.time; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    // Records triggers; there are no clips, so no state is ever entered.
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        /// <summary>
        /// Each call appends, so duplicates pile up and ResetTrigger removes one of them, unlike
        /// Unity, where a trigger is a single flag.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;
        public float startSpeed = 5f, emissionRate = 10f;
    }

    public class Renderer : Behaviour
    {
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                // Rotation is ignored and size stands in for the mesh, unlike Unity, whose bounds
                // enclose the rotated mesh in world space.
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public int sortingOrder;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            // The format is ignored and each pixel always takes three bytes, unlike Unity, where
            // the buffer follows the format.
            pixels = new byte[width * height * 3];
        }

        // No renderer here: the frame read is blank (black).
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Array.Clear(pixels, 0, pixels.Length);
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[4];
            BigEndian(b, 0, (uint)data.Length);
            s.Write(b);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 0, ~crc);
            s.Write(b);
        }
    }

    // Reads file:// addresses; an image's size comes from its PNG or JPEG header.
    public class WWW : YieldInstruction
    {
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public Texture2D texture { get; private set; }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            // Finished as soon as it is constructed, unlike Unity's WWW, which completes later.
            isDone = true;
            if (!File.Exists(path)) { error = "Couldn't open file " + path; return; }
            byte[] b = File.ReadAllBytes(path);
            int w = 0, h = 0;
            if (b.Length > 24 && b[0] == 137 && b[1] == 80)
            {
                w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
            else
                for (int i = 2; i + 9 < b.Length; )
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    if (marker >= 0xC0 && marker <= 0xC3) { h = b[i + 5] << 8 | b[i + 6]; w = b[i + 7] << 8 | b[i + 8]; break; }
                    i += 2 + (b[i + 2] << 8 | b[i + 3]);
                }
            if (w == 0 || h == 0) { error = "Not an image: " + path; return; }
            texture = new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(path) };
        }
    }

    // There is no renderer: drawing does nothing.
    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    // Device bridge: answers the display calls from Screen.
    public class AndroidJavaObject : IDisposable
    {
        protected string kind;

        public AndroidJavaObject(string kind) { this.kind = kind; }

        public T Call<T>(string method, params object[] args)
        {
            if (typeof(T) == typeof(int) && method == "getRotation")
            {
                int r = Screen.orientation == ScreenOrientation.LandscapeLeft ? 1 : Screen.orientation == ScreenOrientation.PortraitUpsideDown ? 2 : Screen.orientation == ScreenOrientation.LandscapeRight ? 3 : 0;
                return (T)(object)r;
            }
            // Any other call returns a new wrapper rather than reaching Java, so asking for a type
            // other than AndroidJavaObject throws InvalidCastException.
            return (T)(object)new AndroidJavaObject(method);
        }

        public T Get<T>(string field)
        {
            // The field name is ignored: the result is 2 when the screen is wider than tall, else
            // 1.
            return (T)(object)(Screen.width > Screen.height ? 2 : 1);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(field); }
    }
}
