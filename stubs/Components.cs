// Stand-in for Unity's rendering, sound, animation and GUI classes: they keep the values the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
        /// <summary>
        /// Plays nothing here; in Unity, AudioSource is a component and this call plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string key, float value) { values[key] = value; }
        public void SetBool(string key, bool value) { values[key] = value; }
        public float GetFloat(string key) { return values.TryGetValue(key, out object v) ? (float)v : 0f; }
        public bool GetBool(string key) { return values.TryGetValue(key, out object v) && (bool)v; }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.values = new Dictionary<string, object>(values);
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main
        {
            // Ignores whether the camera or its object is enabled or active, unlike Unity's
            // Camera.main.
            get { return Engine.Objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogStartDistance, fogEndDistance, fogDensity;
    }

    public class GUIStyle { }

    /// <summary>Draws nothing: labels go to Engine.Gui; a button is pressed in the frame a tap falls inside it.</summary>
    public static class GUI
    {
        public static bool enabled = true;

        public static void Label(Rect position, string text, GUIStyle style) { Engine.Gui.Add(text); }

        public static bool Button(Rect position, string text)
        {
            Engine.Gui.Add("[" + text + (enabled ? "]" : "] (disabled)"));
            Vector3 p = Input.mousePosition;
            return enabled && Input.down && position.Contains(new Vector3(p.x, Screen.height - p.y));
        }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>A blank image; there is no screen to read.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

        /// <summary>
        /// Copies nothing, so EncodeToPNG yields a blank image of the given size.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new List<byte>();
            header.AddRange(BigEndian(width));
            header.AddRange(BigEndian(height));
            header.AddRange(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            s.Write(BigEndian(data.Length));
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc));
        }
    }

    public class WWWForm
    {
        internal readonly List<(string field, byte[] data, string fileName)> files = new List<(string, byte[], string)>();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { files.Add((fieldName, contents, fileName)); }
    }

    public class WaitForEndOfFrame { }
}
