// Stand-in for Camera Path's CameraPathAnimator: keeps that the path plays; nothing moves along it.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
    }
}
