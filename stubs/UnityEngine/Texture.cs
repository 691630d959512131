// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D (pixels kept in memory, PNG through StbImageSharp /
// StbImageWriteSharp) and Sprite.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    /// <summary>
    /// Pixels are Color32, row-major, row 0 at the bottom (Unity's order); PNG rows are flipped on load and save so
    /// files look upright. Colours pass through 8 bits per channel as on a GPU texture of these formats.
    /// </summary>
    public class Texture2D : Texture
    {
        int w, h;
        Color32[] pixels;
        TextureFormat textureFormat;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipChain argument is ignored and only one level is kept, whereas Unity allocates a
        /// full mip chain when it is true; the miplevel arguments of the pixel methods below are
        /// ignored the same way, so they always read or write level 0 rather than a smaller mip.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            textureFormat = format;
            // A new texture in Unity reads as grey 205/255 before anything is written.
            Allocate(width, height, new Color32(205, 205, 205, format == TextureFormat.RGB24 ? (byte)255 : (byte)205));
        }

        void Allocate(int width, int height, Color32 fill)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture has out of range width / height");
            w = width;
            h = height;
            pixels = new Color32[w * h];
            Array.Fill(pixels, fill);
        }

        public override int width { get { return w; } }
        public override int height { get { return h; } }
        public TextureFormat format { get { return textureFormat; } }

        Color32 Stored(Color32 c)
        {
            if (textureFormat == TextureFormat.RGB24) c.a = 255;
            return c;
        }

        void CheckBlock(int x, int y, int bw, int bh)
        {
            if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h)
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + "," + y + " " + bw + "x" + bh + " in " + w + "x" + h + ")");
        }

        // Out-of-range coordinates are clamped to the edge (clamp wrap mode).
        public Color GetPixel(int x, int y)
        {
            if (w == 0 || h == 0) return default(Color);
            return pixels[Mathf.Clamp(x, 0, w - 1) + Mathf.Clamp(y, 0, h - 1) * w];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= w || y >= h) return;
            pixels[x + y * w] = Stored(color);
        }

        public Color[] GetPixels(int miplevel = 0) { return GetPixels(0, 0, w, h, miplevel); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel = 0)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    result[i + j * blockWidth] = pixels[x + i + (y + j) * w];
            return result;
        }

        public Color32[] GetPixels32(int miplevel = 0) { return (Color32[])pixels.Clone(); }

        public void SetPixels(Color[] colors, int miplevel = 0) { SetPixels(0, 0, w, h, colors, miplevel); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel = 0)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[x + i + (y + j) * w] = Stored(colors[i + j * blockWidth]);
        }

        public void SetPixels32(Color32[] colors, int miplevel = 0) { SetPixels32(0, 0, w, h, colors, miplevel); }

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors, int miplevel = 0)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors.Length != blockWidth * blockHeight) throw new ArgumentException("SetPixels32 called with invalid number of pixels in the array");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[x + i + (y + j) * w] = Stored(colors[i + j * blockWidth]);
        }

        // There is no GPU copy: the pixels above are what is drawn and saved.
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        /// <summary>Decodes PNG or JPG data; the texture takes the image's size (PNG gives ARGB32, JPG RGB24).</summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            // markNonReadable is ignored, so the pixels stay readable here, whereas Unity discards
            // the readable copy when it is true.
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            if (image == null) return false;
            textureFormat = data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 ? TextureFormat.RGB24 : TextureFormat.ARGB32;
            Allocate(image.Width, image.Height, default(Color32));
            byte[] d = image.Data;
            for (int y = 0; y < h; y++)
            {
                int row = (h - 1 - y) * w * 4; // file rows run top to bottom
                for (int x = 0; x < w; x++)
                {
                    int k = row + x * 4;
                    pixels[x + y * w] = Stored(new Color32(d[k], d[k + 1], d[k + 2], d[k + 3]));
                }
            }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            bool rgb = textureFormat == TextureFormat.RGB24;
            int n = rgb ? 3 : 4;
            var data = new byte[w * h * n];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[x + (h - 1 - y) * w];
                    int k = (x + y * w) * n;
                    data[k] = c.r; data[k + 1] = c.g; data[k + 2] = c.b;
                    if (!rgb) data[k + 3] = c.a;
                }
            using (var stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(data, w, h,
                    rgb ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        /// <summary>In pixels from the rect's bottom-left corner, as Unity reports it.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>pivot is given normalised (0..1 of the rect), as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f,
            uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
        {
            // extrude and meshType are ignored and no sprite mesh is built, whereas Unity uses
            // them to shape the sprite's mesh.
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit
            };
        }
    }
}
