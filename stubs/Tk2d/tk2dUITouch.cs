// Stand-in for 2D Toolkit's tk2dUITouch: the finger pressing a UI item.
using UnityEngine;

public struct tk2dUITouch
{
    public Vector2 position;
    public Vector2 deltaPosition;
    public float deltaTime;
    public int fingerId;
}
