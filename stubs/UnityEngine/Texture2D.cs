// Stand-in for the Unity engine: Texture2D, a texture that draws nothing (its pixels are not kept).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }

        public void SetPixel(int x, int y, Color color) { }

        public void Apply() { }
    }
}
