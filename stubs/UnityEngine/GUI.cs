// Stand-in for the Unity engine: GUI, immediate-mode drawing; draws nothing but counts the textures drawn.
namespace UnityEngine
{
    public static class GUI
    {
        // DrawTexture calls in the last frame's OnGUI (reset when OnGUI begins).
        public static int drawTextureCount { get; internal set; }
        public static void DrawTexture(Rect position, Texture image) { drawTextureCount++; }
    }
}
