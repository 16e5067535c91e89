// Stand-in for the Unity engine's art and sound: nothing is drawn or heard, but sprites,
// textures, renderers, the camera, particles, animators and audio keep the state the game reads.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads a PNG's size from its header; other data leaves the texture as it was.
        public bool LoadImage(byte[] data)
        {
            // Unity also decodes JPG data into pixels and sizes the texture to match; here JPG
            // data returns false, no pixels are kept, and only the width and height are taken from
            // the PNG header.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>
        /// Unity encodes the texture's pixels; this stub returns a blank image of the same width
        /// and height.
        /// </summary>
        public byte[] EncodeToPNG() => Png.Blank(width, height);
    }

    // A blank PNG of a given size (one colour, no picture).
    internal static class Png
    {
        internal static byte[] Blank(int width, int height)
        {
            MemoryStream s = new MemoryStream();
            s.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(s, "IHDR", Be(width), Be(height), new byte[] { 8, 0, 0, 0, 0 });
            MemoryStream raw = new MemoryStream();
            for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(new byte[width]); }
            MemoryStream z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            Chunk(s, "IDAT", z.ToArray());
            Chunk(s, "IEND");
            return s.ToArray();
        }
        static byte[] Be(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, params byte[][] parts)
        {
            MemoryStream body = new MemoryStream();
            body.Write(System.Text.Encoding.ASCII.GetBytes(type));
            foreach (byte[] p in parts) body.Write(p);
            byte[] b = body.ToArray();
            s.Write(Be(b.Length - 4));
            s.Write(b);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in b)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(Be((int)~crc));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public float pixelsPerUnit = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public enum TextAnchor { UpperLeft, MiddleCenter }
    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteMaskInteraction maskInteraction;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(sprite.rect.width * s.x), Mathf.Abs(sprite.rect.height * s.y), 0) / sprite.pixelsPerUnit);
            }
        }
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Engine.Behaviours)
                    if (b is Camera c && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            // The projection here is always orthographic; Unity's camera also has a perspective
            // mode, and this stub has no setting for it.
            float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
            return new Vector3((local.x / halfW * 0.5f + 0.5f) * Screen.width, (local.y / halfH * 0.5f + 0.5f) * Screen.height, local.z);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Empty in this stub; Unity's Clear removes all the particles the system has emitted.
        /// </summary>
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    // Plays nothing; it keeps the clip's state and counts playing time so that isPlaying ends.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, playOnAwake = true;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float startedAt;
        public bool isPlaying => playing && !paused && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
        public void Play() { playing = true; paused = false; startedAt = Time.realtimeSinceStartup; }
        public void Pause() { if (playing && !paused) { paused = true; time = Time.realtimeSinceStartup - startedAt; } }
        public void UnPause() { if (paused) { paused = false; startedAt = Time.realtimeSinceStartup - time; } }
        public void Stop() { playing = false; paused = false; }
    }

    public static class ScreenCapture
    {
        // Writes a blank placeholder PNG of the screen's size.
        public static void CaptureScreenshot(string fileName)
        {
            string path = Path.IsPathRooted(fileName) ? fileName : Path.Combine(Application.persistentDataPath, fileName);
            // The file is blank and an eighth of the screen's width and height, where Unity saves
            // the rendered frame at screen size.
            File.WriteAllBytes(path, Png.Blank(Screen.width / 8, Screen.height / 8));
        }
    }

    // Reads a local file (file:// addresses) into a texture, done on a coming frame.
    public class WWW : CustomYieldInstruction
    {
        public string error;
        byte[] data;
        bool done;
        public WWW(string url)
        {
            StandIn.Later(0f, () =>
            {
                string path = url.StartsWith("file://") ? url.Substring(7) : url;
                try { data = File.ReadAllBytes(path); } catch (Exception ex) { error = ex.Message; }
                done = true;
            });
        }
        public override bool keepWaiting => !done;
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                if (data == null || !t.LoadImage(data)) return error == null ? t : null;
                return t;
            }
        }
    }
}
