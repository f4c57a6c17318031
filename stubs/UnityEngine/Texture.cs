// Part of the plain stand-in for the Unity engine (Unity is not rebuilt): Texture2D with real pixels and real
// PNG encoding/decoding, and Sprite; only the members the game (and this stand-in) calls.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    /// <summary>
    /// Pixels are kept as Color32, row by row from the bottom: index = y * width + x, y = 0 the bottom row (as Unity).
    /// </summary>
    public class Texture2D : Texture
    {
        Color32[] m_Pixels;

        public Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture dimensions must be positive: " + width + "x" + height);
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color32[width * height];
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            if (colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    result[j * blockWidth + i] = m_Pixels[(y + j) * m_Width + x + i];
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            if (colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }

        void CheckBlock(int x, int y, int w, int h)
        {
            if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > m_Width || y + h > m_Height)
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + ", " + y + ", " + w + ", " + h
                    + ") in a " + m_Width + "x" + m_Height + " texture");
        }

        /// <summary>Uploads to the GPU in Unity; the pixels here are always current.</summary>
        public void Apply() { }

        // ---------------------------------------------------------------- PNG

        static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] s_CrcTable;

        static uint Crc(byte[] type, byte[] data)
        {
            if (s_CrcTable == null)
            {
                uint[] t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_CrcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in type) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        static void WriteUInt(Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v);
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            WriteUInt(s, (uint)data.Length);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            WriteUInt(s, Crc(t, data));
        }

        /// <summary>A real PNG: 8-bit RGBA, non-interlaced; the top row of the image is y = height - 1.</summary>
        public byte[] EncodeToPNG()
        {
            int w = m_Width, h = m_Height;
            byte[] raw = new byte[h * (1 + w * 4)];
            int o = 0;
            for (int row = 0; row < h; row++)
            {
                raw[o++] = 0; // filter: None
                int src = (h - 1 - row) * w;
                for (int i = 0; i < w; i++)
                {
                    Color32 c = m_Pixels[src + i];
                    raw[o++] = c.r; raw[o++] = c.g; raw[o++] = c.b; raw[o++] = c.a;
                }
            }
            byte[] idat;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                idat = ms.ToArray();
            }
            MemoryStream png = new MemoryStream();
            png.Write(s_Signature, 0, 8);
            byte[] ihdr = new byte[13];
            ihdr[0] = (byte)(w >> 24); ihdr[1] = (byte)(w >> 16); ihdr[2] = (byte)(w >> 8); ihdr[3] = (byte)w;
            ihdr[4] = (byte)(h >> 24); ihdr[5] = (byte)(h >> 16); ihdr[6] = (byte)(h >> 8); ihdr[7] = (byte)h;
            ihdr[8] = 8;  // bit depth
            ihdr[9] = 6;  // colour type RGBA
            // compression 0, filter method 0, interlace 0
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", idat);
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Replaces size and pixels with a PNG image's (8-bit RGB or RGBA, rows unfiltered, non-interlaced: the game server
        /// stand-in's and EncodeToPNG's). Returns false, leaving the texture unchanged, for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            Color32[] pixels;
            int w, h;
            try
            {
                // Only PNG is understood here; Unity's LoadImage also reads JPEG data.
                if (!DecodePng(data, out w, out h, out pixels)) return false;
            }
            catch (Exception e) when (e is InvalidDataException || e is IndexOutOfRangeException || e is EndOfStreamException
                || e is ArgumentException || e is OverflowException)
            {
                return false;
            }
            m_Width = w;
            m_Height = h;
            m_Pixels = pixels;
            return true;
        }

        static uint ReadUInt(byte[] d, int p) { return (uint)(d[p] << 24 | d[p + 1] << 16 | d[p + 2] << 8 | d[p + 3]); }

        static bool DecodePng(byte[] data, out int w, out int h, out Color32[] pixels)
        {
            w = h = 0;
            pixels = null;
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (data[i] != s_Signature[i]) return false;

            int depth = 0, colorType = -1, interlace = 0;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 12 <= data.Length)
            {
                int len = checked((int)ReadUInt(data, pos));
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (start + len > data.Length) return false;
                if (type == "IHDR")
                {
                    w = checked((int)ReadUInt(data, start));
                    h = checked((int)ReadUInt(data, start + 4));
                    depth = data[start + 8];
                    colorType = data[start + 9];
                    interlace = data[start + 12];
                }
                else if (type == "IDAT") idat.Write(data, start, len);
                else if (type == "IEND") break;
                pos = start + len + 4;
            }
            if (w <= 0 || h <= 0 || depth != 8 || interlace != 0) return false;

            int channels;
            switch (colorType)
            {
                case 2: channels = 3; break;
                case 6: channels = 4; break;
                default: return false;
            }
            int stride = checked(w * channels);

            byte[] raw;
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            using (MemoryStream outMs = new MemoryStream())
            {
                z.CopyTo(outMs);
                raw = outMs.ToArray();
            }
            if (raw.Length < checked(h * (stride + 1))) return false;

            pixels = new Color32[w * h];
            for (int row = 0; row < h; row++)
            {
                int rowStart = row * (stride + 1);
                if (raw[rowStart] != 0) return false;  // filter: None only
                int dst = (h - 1 - row) * w;  // PNG top row is Unity's y = height - 1
                for (int x = 0; x < w; x++)
                {
                    int p = rowStart + 1 + x * channels;
                    pixels[dst + x] = new Color32(raw[p], raw[p + 1], raw[p + 2], channels == 4 ? raw[p + 3] : (byte)255);
                }
            }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.width <= 0 || rect.height <= 0
                || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", "
                    + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
            // The pivot argument is dropped: this sprite keeps only its texture and rect, while
            // Unity's sprite also records its pivot.
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
