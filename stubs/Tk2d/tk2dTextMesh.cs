// Stand-in for 2D Toolkit's tk2dTextMesh: keeps its text and color; draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; } = string.Empty;

    public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

    // Would rebuild the mesh; there is no mesh here.
    public void Commit()
    {
    }
}
