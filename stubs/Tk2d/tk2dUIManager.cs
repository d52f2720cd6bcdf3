// Stand-in for 2D Toolkit's tk2dUIManager: the scene's UI manager, telling which camera shows the UI (the main camera).
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
    public static tk2dUIManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public Camera GetUICameraForControl(GameObject control)
    {
        return Camera.main;
    }
}
