// Stand-in for the Unity engine: Texture2D, a texture whose pixels are kept in memory.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private readonly Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { _pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return _pixels[y * width + x]; }

        public void Apply() { }
    }
}
