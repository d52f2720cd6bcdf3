// Stand-in for 2D Toolkit's tk2dUIManager: the scene's UI manager, telling which camera shows the UI.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
    public static tk2dUIManager Instance { get; private set; }

    // The camera that shows the UI; Camera.main when left unset.
    public Camera UICamera;

    private void Awake()
    {
        Instance = this;
    }

    public Camera GetUICameraForControl(GameObject control)
    {
        return UICamera ? UICamera : Camera.main;
    }
}
