/*
 * Makes this object trail the main camera's rotation each LateUpdate, easing toward it instead of
 * copying it.
 */
using UnityEngine;

public class SmoothRotation : MonoBehaviour
{
    private Quaternion _currentRotation;

    public float RotaionFriction = 0.1f;
    public Transform CachedTransform;
    private Transform _cameraTransform;

    private void Start()
    {
        CachedTransform = transform;
        _cameraTransform = Camera.main.transform;
        _currentRotation = CachedTransform.rotation;
    }

    void LateUpdate()
    {
        // The blend factor is deltaTime/RotaionFriction: about 0.17 per frame at 60 fps with 0.1;
        // values of 1 or more snap to the camera.
        _currentRotation = Quaternion.Slerp(_currentRotation, _cameraTransform.rotation, Time.deltaTime/RotaionFriction);
        CachedTransform.rotation = _currentRotation;
    }
}
