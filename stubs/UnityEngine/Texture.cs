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

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            if (colors.Length < m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        public Color[] GetPixels() { return GetPixels(0, 0, m_Width, m_Height); }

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
        /// Replaces size and pixels with a PNG image's (bit depth 1-8 or 16; grey, grey+alpha, RGB, RGBA, palette;
        /// non-interlaced). Returns false, leaving the texture unchanged, for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            Color32[] pixels;
            int w, h;
            try
            {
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
            byte[] palette = null, trns = null;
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
                else if (type == "PLTE") { palette = new byte[len]; Array.Copy(data, start, palette, 0, len); }
                else if (type == "tRNS") { trns = new byte[len]; Array.Copy(data, start, trns, 0, len); }
                else if (type == "IDAT") idat.Write(data, start, len);
                else if (type == "IEND") break;
                pos = start + len + 4;
            }
            if (w <= 0 || h <= 0 || interlace != 0) return false;

            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 3: channels = 1; if (palette == null) return false; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }
            bool depthOk = depth == 8 || (depth == 16 && colorType != 3) || ((depth == 1 || depth == 2 || depth == 4) && (colorType == 0 || colorType == 3));
            if (!depthOk) return false;

            int bitsPerPixel = channels * depth;
            int bpp = Math.Max(1, bitsPerPixel / 8);           // filter distance in bytes
            int stride = checked((w * bitsPerPixel + 7) / 8);

            byte[] raw;
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            using (MemoryStream outMs = new MemoryStream())
            {
                z.CopyTo(outMs);
                raw = outMs.ToArray();
            }
            if (raw.Length < checked(h * (stride + 1))) return false;

            // Undo the row filters in place.
            byte[] prev = new byte[stride];
            byte[] cur = new byte[stride];
            byte[] rows = new byte[h * stride];
            for (int row = 0; row < h; row++)
            {
                int f = raw[row * (stride + 1)];
                Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0;
                    int b = prev[i];
                    int c = i >= bpp ? prev[i - bpp] : 0;
                    int add;
                    switch (f)
                    {
                        case 0: add = 0; break;
                        case 1: add = a; break;
                        case 2: add = b; break;
                        case 3: add = (a + b) >> 1; break;
                        case 4:
                            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                            add = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                            break;
                        default: return false;
                    }
                    cur[i] = (byte)(cur[i] + add);
                }
                Array.Copy(cur, 0, rows, row * stride, stride);
                byte[] t = prev; prev = cur; cur = t;
            }

            pixels = new Color32[w * h];
            int maxSample = (1 << Math.Min(depth, 8)) - 1;
            for (int row = 0; row < h; row++)
            {
                int rowStart = row * stride;
                int dst = (h - 1 - row) * w;  // PNG top row is Unity's y = height - 1
                for (int x = 0; x < w; x++)
                {
                    Color32 px;
                    if (depth < 8)
                    {
                        int bit = x * depth;
                        int v = (rows[rowStart + bit / 8] >> (8 - depth - bit % 8)) & maxSample;
                        px = colorType == 3 ? PaletteColor(palette, trns, v) : GreyColor(v * 255 / maxSample, trns, v);
                    }
                    else
                    {
                        int bytesPerSample = depth / 8;
                        int p = rowStart + x * channels * bytesPerSample;
                        // Samples: the high byte of 16-bit ones; raw value kept for the tRNS colour key.
                        int S(int ch) { return rows[p + ch * bytesPerSample]; }
                        int R(int ch) { return bytesPerSample == 2 ? rows[p + ch * 2] << 8 | rows[p + ch * 2 + 1] : rows[p + ch]; }
                        switch (colorType)
                        {
                            case 0: px = GreyColor(S(0), trns, R(0)); break;
                            case 3: px = PaletteColor(palette, trns, S(0)); break;
                            case 4: px = new Color32((byte)S(0), (byte)S(0), (byte)S(0), (byte)S(1)); break;
                            case 2:
                                byte alpha = 255;
                                if (trns != null && trns.Length >= 6 && R(0) == (trns[0] << 8 | trns[1])
                                    && R(1) == (trns[2] << 8 | trns[3]) && R(2) == (trns[4] << 8 | trns[5])) alpha = 0;
                                px = new Color32((byte)S(0), (byte)S(1), (byte)S(2), alpha);
                                break;
                            default: px = new Color32((byte)S(0), (byte)S(1), (byte)S(2), (byte)S(3)); break;
                        }
                    }
                    pixels[dst + x] = px;
                }
            }
            return true;
        }

        static Color32 GreyColor(int grey, byte[] trns, int rawValue)
        {
            byte alpha = (byte)(trns != null && trns.Length >= 2 && rawValue == (trns[0] << 8 | trns[1]) ? 0 : 255);
            return new Color32((byte)grey, (byte)grey, (byte)grey, alpha);
        }

        static Color32 PaletteColor(byte[] palette, byte[] trns, int index)
        {
            if (index * 3 + 2 >= palette.Length) return new Color32(0, 0, 0, 255);
            byte alpha = trns != null && index < trns.Length ? trns[index] : (byte)255;
            return new Color32(palette[index * 3], palette[index * 3 + 1], palette[index * 3 + 2], alpha);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels, as Unity's.</summary>
        public Vector2 pivot { get; private set; }

        /// <summary>pivot is relative to the rect (0..1), as Unity's.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.width <= 0 || rect.height <= 0
                || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", "
                    + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }
}
