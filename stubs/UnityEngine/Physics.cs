// Stand-in for Unity's Camera, Physics.Raycast, Ray, RaycastHit, Collider and BoxCollider, kept
// plain: no rotation, the ray leaves the screen point on the camera's plane along +z, and a
// Raycast hits the nearest enabled BoxCollider of an active object whose box it crosses.
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Camera : Behaviour
    {
        // The enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                return EngineHost.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (GameObject go in EngineHost.Objects().Where(g => g.activeInHierarchy))
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) continue;
                Vector3 c = go.transform.position + box.center;
                Vector3 h = box.size * 0.5f;
                if (ray.origin.x < c.x - h.x || ray.origin.x > c.x + h.x || ray.origin.y < c.y - h.y || ray.origin.y > c.y + h.y) continue;
                if (c.z + h.z < ray.origin.z) continue;
                float distance = System.Math.Max(0, c.z - h.z - ray.origin.z);
                if (distance > maxDistance || (hit && distance >= hitInfo.distance)) continue;
                hit = true;
                hitInfo = new RaycastHit { transform = go.transform, distance = distance };
            }
            return hit;
        }
    }
}
