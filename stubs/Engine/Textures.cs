// Stand-in of the game engine, not the engine itself: textures that hold their pixels, materials and
// renderers. Nothing is drawn; the PNG and JPEG codecs are the StbImageSharp packages.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;
using ReadComponents = StbImageSharp.ColorComponents;
using WriteComponents = StbImageWriteSharp.ColorComponents;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    /// <summary>Pixels run row by row from (0,0), the bottom left.</summary>
    public class Texture2D : Texture
    {
        readonly TextureFormat format;
        Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Resize(width, height);
        }

        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);

        /// <summary>Takes the new size; the pixels start black.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            Array.Fill(pixels, new Color(0, 0, 0, format == TextureFormat.RGB24 ? 1 : 0));
            return true;
        }

        /// <summary>
        /// Does nothing here, because pixels that are set are read back at once; Unity needs Apply
        /// to upload changes before they are drawn.
        /// </summary>
        public void Apply() { }

        /// <summary>Copies from the screen, which is black since nothing is drawn; only at the end of a frame.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            if (!EngineHost.EndOfFrame)
            {
                Debug.LogError("ReadPixels outside the end of a frame reads no screen");
                return;
            }
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, new Color(0, 0, 0, 1));
        }

        public byte[] EncodeToPNG()
        {
            int channels = format == TextureFormat.RGB24 ? 3 : 4;
            var data = new byte[width * height * channels];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * channels;
                    data[i] = Color32.ToByte(c.r);
                    data[i + 1] = Color32.ToByte(c.g);
                    data[i + 2] = Color32.ToByte(c.b);
                    if (channels == 4) data[i + 3] = Color32.ToByte(c.a);
                }
            using var stream = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, channels == 3 ? WriteComponents.RedGreenBlue : WriteComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        /// <summary>Reads PNG or JPEG bytes and takes the image's size; false on bad bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, ReadComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
        public Vector2 mainTextureOffset { get; set; }

        /// <summary>
        /// The property name is ignored and only the main texture's offset changes, unlike Unity,
        /// which sets the named texture property.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;

        internal Material Copy() => (Material)MemberwiseClone();
    }

    /// <summary>One material per renderer.</summary>
    public class Renderer : Component
    {
        Material own;

        /// <summary>
        /// Gives a new blank material on first use, whereas Unity gives a copy of the renderer's
        /// shared material.
        /// </summary>
        public Material material => own ??= new Material();

        internal override void OnCopied() => own = own?.Copy();
    }
}
