// Stand-in for Unity's physics, plainly: a collider's bounds are its box (a unit box, or a BoxCollider's size)
// scaled by its transform, around its position; OnTriggerEnter goes to both objects when two enabled colliders on
// active objects (one with a Rigidbody) first overlap on the screen's plane (x and y: z only orders NGUI's layers);
// Physics.Raycast tests the same bounds. Nothing moves by physics.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        internal Vector3 Min
        {
            get { return transform.position - Extents; }
        }

        internal Vector3 Max
        {
            get { return transform.position + Extents; }
        }

        private Vector3 Extents
        {
            get
            {
                Vector3 scale = Vector3.Scale(transform.lossyScale, Size);
                return new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)) * 0.5f;
            }
        }

        internal virtual Vector3 Size
        {
            get { return Vector3.one; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size
        {
            get { return size; }
        }
    }

    public class Rigidbody : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public float distance;
    }

    public class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units, and its width over height; kept only, nothing is drawn.</summary>
        public float orthographicSize = 1f;
        public float aspect = Screen.width / (float)Screen.height;

        public void ResetAspect()
        {
            aspect = Screen.width / (float)Screen.height;
        }

        /// <summary>A ray into the screen from a screen point, the screen's centre at the camera.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Screen pixels map one to one onto world units around the camera's position, and
            // orthographicSize and the camera's rotation play no part, unlike Unity, which
            // projects the point through the camera.
            Vector3 origin = transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, -1000f);
            return new Ray(origin, Vector3.forward);
        }
    }

    public static class LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>The built-in layers, then the project's layers numbered as they are first named.</summary>
        public static int NameToLayer(string layerName)
        {
            lock (names)
            {
                // An unknown name gets the next free number here, where Unity returns -1 for a
                // layer the project does not define.
                if (!names.Contains(layerName))
                {
                    names.Add(layerName);
                }
                return names.IndexOf(layerName);
            }
        }
    }

    public static class Physics
    {
        private static readonly HashSet<long> ignored = new HashSet<long>();
        private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            IgnoreLayerCollision(layer1, layer2, true);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            long key = Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2);
            if (ignore)
            {
                ignored.Add(key);
            }
            else
            {
                ignored.Remove(key);
            }
        }

        private static bool Ignored(int layer1, int layer2)
        {
            return ignored.Contains(Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2));
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
        }

        private static List<Collider> Colliders()
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live).ToList();
        }

        /// <summary>Each frame: OnTriggerEnter for the pairs that begin to overlap.</summary>
        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            List<Collider> moving = colliders.Where(c => c.GetComponent<Rigidbody>() != null).ToList();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider a in moving)
            {
                foreach (Collider b in colliders)
                {
                    if (a != b && !Ignored(a.gameObject.layer, b.gameObject.layer) && Overlap(a, b))
                    {
                        KeyValuePair<Collider, Collider> pair = a.GetInstanceID() < b.GetInstanceID() || b.GetComponent<Rigidbody>() == null
                            ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
                        now.Add(pair);
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (!touching.Contains(pair) && pair.Key.Live && pair.Value.Live)
                {
                    Engine.SendMessage(pair.Key.gameObject, "OnTriggerEnter", pair.Value);
                    Engine.SendMessage(pair.Value.gameObject, "OnTriggerEnter", pair.Key);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>
        /// Every live collider counts here, those on the Ignore Raycast layer too, and a collider
        /// around the ray's origin is hit at distance 0, where Unity's default mask skips that
        /// layer and a ray never hits a collider it starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Colliders())
            {
                float enter;
                if (Hit(ray, collider, out enter) && enter <= distance && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { transform = collider.transform, point = ray.origin + ray.direction * enter, distance = enter };
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>The slab test of a ray against a collider's box.</summary>
        private static bool Hit(Ray ray, Collider collider, out float enter)
        {
            float near = 0f, far = float.MaxValue;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 minV = collider.Min, maxV = collider.Max;
            float[] min = { minV.x, minV.y, minV.z };
            float[] max = { maxV.x, maxV.y, maxV.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        enter = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i];
                float t2 = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            enter = near;
            return near <= far;
        }
    }
}
