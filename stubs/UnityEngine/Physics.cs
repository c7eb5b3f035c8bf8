// Plain stand-in for Unity's 2D physics queries, input and camera: every collider is a circle on
// the XY plane, and a screen point is the same world point.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only CircleCollider2D is seen, tested by whether the point lies within reach of its
        /// centre, so the direction and distance given to the casts are ignored, unlike Unity.
        /// </summary>
        static IOrderedEnumerable<CircleCollider2D> Colliders(int layerMask, Vector2 point, float reach) =>
            Engine.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0).Select(o => o.GetComponent<CircleCollider2D>())
                .Where(c => c != null && Vector3.Distance((Vector2)c.transform.position, point) <= reach + c.radius)
                .OrderBy(c => Vector3.Distance((Vector2)c.transform.position, point));

        // With distance 0 this is an overlap test: every collider touching the circle.
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) =>
            Colliders(layerMask, origin, radius).Select(c => new RaycastHit2D { collider = c }).ToArray();

        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask) =>
            new RaycastHit2D { collider = Colliders(layerMask, ray.origin, 0).FirstOrDefault() };
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;

        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && Engine.fire;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(pos);
    }
}
