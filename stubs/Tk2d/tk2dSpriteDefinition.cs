// Stand-in for 2D Toolkit's tk2dSpriteDefinition: a blank placeholder sprite of a given size.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
    public Vector2 size;

    public tk2dSpriteDefinition(string name, Vector2 size)
    {
        this.name = name;
        this.size = size;
    }

    // Centred on the sprite's origin, flat in z.
    public Bounds GetUntrimmedBounds()
    {
        return new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0f));
    }
}
