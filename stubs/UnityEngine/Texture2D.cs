// Stand-in for Unity's Texture2D (engine not in the repo): a real Color[] pixel buffer (row 0 at the bottom) that encodes to a real PNG.
using System;
using System.IO;
using System.IO.Compression;
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        int w, h;
        Color[] pixels;
        public TextureFormat format { get; private set; }

        /// A new texture is plain opaque white, which is also what a missing art placeholder shows.
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must not be negative");
            w = width; h = height; this.format = format;
            pixels = new Color[w * h];
            Array.Fill(pixels, Color.white);
        }
        public override int width { get => w; set => throw new InvalidOperationException("Texture2D width is read-only"); }
        public override int height { get => h; set => throw new InvalidOperationException("Texture2D height is read-only"); }

        /// Used by Object.Instantiate: a new texture with the same size, format, name and a copy of the pixels.
        internal Texture2D CopyTexture()
        {
            var t = new Texture2D(w, h, format, false) { name = name };
            Array.Copy(pixels, t.pixels, pixels.Length);
            return t;
        }

        void CheckBlock(int x, int y, int bw, int bh)
        {
            if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h)
                throw new ArgumentException($"Texture rectangle is out of bounds ({x}, {y}, {bw}, {bh} in {w}x{h})");
        }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        /// The block is returned row by row from its bottom-left corner.
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * w + x, r, j * blockWidth, blockWidth);
            return r;
        }
        public void SetPixels(Color[] colors) => SetPixels(0, 0, w, h, colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, pixels, (y + j) * w + x, blockWidth);
        }
        /// Nothing is uploaded anywhere: the pixel buffer is already what the texture shows.
        public void Apply() { }

        /// Copies the given screen area into the texture at (destX, destY). Nothing is rendered here,
        /// so the screen reads as plain opaque white.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sw = (int)source.width, sh = (int)source.height;
            for (int j = 0; j < sh; j++)
                for (int i = 0; i < sw; i++)
                    SetPixel(destX + i, destY + j, Color.white);
        }

        /// A real PNG: 8-bit RGB for RGB24 textures, RGBA otherwise, top row first.
        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3;
            var raw = new byte[(w * bpp + 1) * h];
            int k = 0;
            for (int row = h - 1; row >= 0; row--)
            {
                raw[k++] = 0; // filter: none
                for (int i = 0; i < w; i++)
                {
                    Color c = pixels[row * w + i];
                    raw[k++] = ToByte(c.r); raw[k++] = ToByte(c.g); raw[k++] = ToByte(c.b);
                    if (alpha) raw[k++] = ToByte(c.a);
                }
            }
            byte[] idat;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                idat = ms.ToArray();
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)w); BigEndian(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2); // bit depth 8; colour type RGBA or RGB
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", idat);
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            var c = new byte[4]; BigEndian(c, 0, crc);
            s.Write(c, 0, 4);
        }
        static uint[] crcTable;
        static uint Crc32(byte[] b, int off, int len, uint crc)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int j = 0; j < 8; j++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
                crcTable = t;
            }
            for (int i = off; i < off + len; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
