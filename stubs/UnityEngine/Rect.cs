// Stand-in for the Unity engine: Rect, a 2D rectangle given by position and size as Unity defines it (only the size is kept).
namespace UnityEngine
{
    public struct Rect
    {
        private float _width;
        private float _height;

        public Rect(float x, float y, float width, float height)
        {
            _width = width;
            _height = height;
        }

        public float width => _width;
        public float height => _height;
    }
}
