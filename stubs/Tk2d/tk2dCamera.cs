// Stand-in for 2D Toolkit's tk2dCamera: the 2D screen camera and the extents it shows.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance { get; private set; }

    public Camera ScreenCamera
    {
        get { return GetComponent<Camera>(); }
    }

    // The view in world units around the orthographic camera, from its size and aspect.
    public Rect ScreenExtents
    {
        get
        {
            var cam = ScreenCamera;
            var height = cam.orthographicSize * 2f;
            var width = height * cam.aspect;
            return new Rect(-width / 2f, -height / 2f, width, height);
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
