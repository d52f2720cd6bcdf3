// Stand-in for the Unity engine: Physics, ray casts against the collider boxes of active objects (no simulation).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        // The nearest enabled collider (triggers too) on an active object whose layer is in the mask.
        // As in the engine, a collider that holds the origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            foreach (var go in Engine.Objects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
                    continue;
                foreach (var component in go._components)
                {
                    var collider = component as Collider;
                    if (collider == null || !collider.enabled)
                        continue;
                    Bounds box = collider.bounds;
                    float distance;
                    if (!box.Contains(ray.origin) && box.IntersectRay(ray, out distance) && distance <= maxDistance)
                    {
                        maxDistance = distance;
                        hitInfo = new RaycastHit { collider = collider, point = ray.GetPoint(distance) };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
