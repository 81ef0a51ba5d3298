// Stand-in for Unity's engine (Texture, Texture2D, Sprite): not Unity's code, written from the game's calls.
// A Texture2D has a real pixel buffer (row by row from the bottom-left corner) that the game reads and
// writes; Apply has nothing to upload. Missing art is a blank placeholder named after what it stands for.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        /// <summary>A new texture of the given size, filled with white.</summary>
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture dimensions must be positive");
            w = width; h = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }

        /// <summary>The block's pixels row by row from its bottom-left corner.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * w + x, block, j * blockWidth, blockWidth);
            return block;
        }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("SetPixels: the array is smaller than the block");
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, pixels, (y + j) * w + x, blockWidth);
        }
        /// <summary>Nothing to upload: the pixels are already what GetPixel reads.</summary>
        public void Apply() { }

        void CheckBlock(int x, int y, int bw, int bh)
        {
            if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h)
                throw new ArgumentException("Texture block (" + x + "," + y + "," + bw + "," + bh + ") is outside a " + w + "x" + h + " texture");
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }
}
