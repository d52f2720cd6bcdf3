// Stand-in for the Unity engine: GeometryUtility, a perspective camera's view frustum and the box test against it.
using System;

namespace UnityEngine
{
    public static class GeometryUtility
    {
        // Left, right, bottom, top, near, far; normals point into the frustum.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 position = t.position, forward = t.forward, right = t.right, up = t.up;
            Vector2 half = camera.HalfExtents;
            var planes = new Plane[6];
            planes[0] = new Plane(right + forward * half.x, position);
            planes[1] = new Plane(-right + forward * half.x, position);
            planes[2] = new Plane(up + forward * half.y, position);
            planes[3] = new Plane(-up + forward * half.y, position);
            planes[4] = new Plane(forward, position + forward * camera.nearClipPlane);
            planes[5] = new Plane(-forward, position + forward * camera.farClipPlane);
            return planes;
        }

        // False only when the box lies wholly behind one of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var plane in planes)
            {
                Vector3 n = plane.normal, e = bounds.extents;
                float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
                if (plane.GetDistanceToPoint(bounds.center) + reach < 0f)
                    return false;
            }
            return true;
        }
    }
}
