// Stand-in for Unity's rendering, sound, UI and Android parts, not a renderer: they only hold their
// values. Texture2D has no screen to read, so its pixels stay blank; EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Canvas : Behaviour
    {
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        private readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Leaves the texture as it is; Unity copies the screen rectangle into it at destX, destY.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                // Each row is a filter byte and three zero bytes per pixel, so the image is always
                // black; Unity encodes the texture's pixels.
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; ++y)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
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

        private static void BigEndian(byte[] buffer, int at, int value)
        {
            for (int i = 0; i < 4; ++i)
            {
                buffer[at + i] = (byte)(value >> (24 - 8 * i));
            }
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; ++i)
            {
                body[i] = (byte)type[i];
            }
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; ++k)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            byte[] number = new byte[4];
            BigEndian(number, 0, data.Length);
            png.Write(number);
            png.Write(body);
            BigEndian(number, 0, (int)~crc);
            png.Write(number);
        }
    }

    /// <summary>Android's Java bridge; the game reaches it only off the editor, which this host never is.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string method, params object[] args) { }

        public T Call<T>(string method, params object[] args) { return default(T); }

        public T GetStatic<T>(string field) { return default(T); }

        public T CallStatic<T>(string method, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts name this namespace and call nothing in it.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
