// Stand-in for 2D Toolkit's tk2dSprite: keeps its color, scale and sprite name; draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    // Size of the blank placeholder that stands for every sprite.
    public Vector2 PlaceholderSize = new Vector2(64f, 64f);

    private string _spriteName;

    public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

    public Vector3 scale { get; set; } = new Vector3(1f, 1f, 1f);

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition(_spriteName, PlaceholderSize); }
    }

    public void SetSprite(string name)
    {
        _spriteName = name;
    }
}
