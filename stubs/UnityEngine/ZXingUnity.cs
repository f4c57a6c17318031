// Stand-in for ZXing's Unity binding (not in the ZXing.Net package): the non-generic BarcodeWriter that writes
// UnityEngine.Color32[], rendering through ZXing.Net.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    /// <summary>Writes a barcode as Color32[] ready for Texture2D.SetPixels32 (index = y * width + x, y = 0 the bottom row).</summary>
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter() { Renderer = new Color32Renderer(); }
    }
}

namespace ZXing.Rendering
{
    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        public Color32 Foreground { get; } = new Color32(0, 0, 0, 255);
        public Color32 Background { get; } = new Color32(255, 255, 255, 255);

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            int w = matrix.Width, h = matrix.Height;
            Color32[] result = new Color32[w * h];
            // BitMatrix row 0 is the top; Unity's pixel row 0 is the bottom.
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    result[(h - 1 - y) * w + x] = matrix[x, y] ? Foreground : Background;
            return result;
        }
    }
}
