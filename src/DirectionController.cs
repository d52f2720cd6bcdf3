/*
 * Feeds a "_Wind" vector to this object's material from how far the object moved in the last frame
 * plus a constant wind, smoothed over time. Update measures movement against _startPosition, which
 * it resets every frame. ResetSpeed is subscribed to the save manager's load event so a jump in
 * position after loading is not read as movement. Hide, Show and SetVisibility drive the
 * material's "_Visibility" float, and Reset restores the wind and full visibility.
 */
using UnityEngine;
using System;

public class DirectionController : MonoBehaviour
{
    public float DeltaFactor = 5f;

    public Vector3 WindDirection = Vector3.zero;
    public float WindMultiplier = 1f;

    private Transform _cachedTransform;
    private Vector3 _startPosition;

    private Renderer _cachedRenderer;

    private Vector3 _delta;

    /// <summary>
    /// Captured in Awake so Reset can undo the increases made by Hide.
    /// </summary>
    private float _startWindMultiplier;

    public void Awake()
    {
        this._cachedRenderer = this.GetComponent<Renderer>();
        this._cachedTransform = this.transform;
        this._startPosition = this._cachedTransform.position;
        this._startWindMultiplier = WindMultiplier;
    }

    public void Start()
    {
        SaveManager.Instance.OnLoadComplete += ResetSpeed;
    }

    public void OnDestroy()
    {
        SaveManager.Instance.OnLoadComplete -= ResetSpeed;
    }

    /// <summary>
    /// Moving the reference point to the current position makes the next Update see zero movement
    /// instead of the whole jump from loading.
    /// </summary>
    private void ResetSpeed()
    {
        this._startPosition = this.transform.position;
    }

    private void Update()
    {
        // Example: the object moved (0.1, 0, 0) this frame with no wind and DeltaFactor 5, so
        // delta becomes (-0.5, 0, 0), pointing against the motion.
        Vector3 delta = (_cachedTransform.position - _startPosition) + WindDirection * WindMultiplier;
        delta *= -1f * DeltaFactor;

        // Eases the applied wind toward the new target at a rate of twice deltaTime, so short
        // jerks in movement are smoothed out.
        _delta = Vector3.Lerp(_delta, delta, Time.deltaTime * 2f);

        _cachedRenderer.material.SetVector("_Wind", new Vector4(_delta.x, _delta.y, _delta.z, .2f));

        // Resetting here makes the next frame measure only that frame's movement.
        _startPosition = this._cachedTransform.position;
    }

    public void Hide(System.Action onComplete)
    {
        // Each call adds 0.05 to the wind strength, and repeated calls keep adding until Reset.
        WindMultiplier += .05f;
        StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
        {
            this._cachedRenderer.material.SetFloat("_Visibility", f);
        }, 1f, 0f, 1f, onComplete));
    }

    public void Show(System.Action onComplete)
    {
        StartCoroutine(CoroutineHelper.InvokeWithStep((f) =>
        {
            this._cachedRenderer.material.SetFloat("_Visibility", f);
        }, 0f, 1f, 1f, onComplete));
    }

    public void SetVisibility(float visibility)
    {
        this._cachedRenderer.material.SetFloat("_Visibility", visibility);
    }

    public void Reset()
    {
        WindMultiplier = _startWindMultiplier;
        this._cachedRenderer.material.SetFloat("_Visibility", 1f);
    }
}
