// Stand-in for the Unity engine: Camera, a perspective or orthographic view from its transform onto the screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; } = 5f;
        public float nearClipPlane { get; } = 0.3f;
        public float farClipPlane { get; } = 1000f;

        public float aspect => (float)Screen.width / Screen.height;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                            return camera;
                    }
                }
                return null;
            }
        }

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        internal Vector2 HalfExtents
        {
            get
            {
                float halfHeight = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Vector2(halfHeight * aspect, halfHeight);
            }
        }

        // x, y in pixels; z is the distance in front of the (perspective) camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtents;
            return new Vector3((local.x / (half.x * local.z) + 1f) * 0.5f * Screen.width,
                (local.y / (half.y * local.z) + 1f) * 0.5f * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents;
            float scale = orthographic ? 1f : position.z;
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * half.x * scale,
                (position.y / Screen.height * 2f - 1f) * half.y * scale, position.z);
            return transform.position + transform.rotation * local;
        }

        // From the near plane of the perspective camera through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, origin - transform.position);
        }
    }
}
