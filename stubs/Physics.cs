// Stand-in for the game engine's physics (UnityEngine), kept plain: each BoxCollider is an
// axis-aligned box around its object's position; rays, lines and contacts are tested against them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal Vector3 Min() { return transform.position + center - size * 0.5f; }
        internal Vector3 Max() { return transform.position + center + size * 0.5f; }

        internal static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// The nearest box that the ray reaches within maxDistance; a box that holds the origin
        /// is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 unit = direction * (1f / direction.magnitude);
            bool found = false;
            foreach (BoxCollider box in Boxes())
            {
                Vector3 min = box.Min(), max = box.Max();
                float enter = 0f, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = BoxCollider.Get(origin, axis), d = BoxCollider.Get(unit, axis);
                    float low = BoxCollider.Get(min, axis), high = BoxCollider.Get(max, axis);
                    inside &= o >= low && o <= high;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < low || o > high) exit = -1f;
                        continue;
                    }
                    float t1 = (low - o) / d, t2 = (high - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter <= maxDistance && (!found || enter < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, point = origin + unit * enter, distance = enter };
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            Vector3 line = end - start;
            return Raycast(start, line, line.magnitude);
        }

        /// <summary>
        /// Pairs of boxes that overlap now and did not in the frame before get OnTriggerEnter when
        /// either is a trigger, else OnCollisionEnter, on both objects.
        /// </summary>
        internal static void DetectContacts()
        {
            List<BoxCollider> boxes = Boxes();
            var bounds = boxes.Select(box => (min: box.Min(), max: box.Max())).ToList();
            var entered = new List<(BoxCollider, BoxCollider)>();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    var (aMin, aMax) = bounds[i];
                    var (bMin, bMax) = bounds[j];
                    if (a.gameObject != b.gameObject && Enumerable.Range(0, 3).All(axis => BoxCollider.Get(aMin, axis) < BoxCollider.Get(bMax, axis) && BoxCollider.Get(bMin, axis) < BoxCollider.Get(aMax, axis)))
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b))) entered.Add((a, b));
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
        }

        static void Send(GameObject target, string method, object argument)
        {
            foreach (Component component in target.components.ToList())
            {
                if (target.activeInHierarchy) SceneRunner.Call(component, method, argument);
            }
        }

        static List<BoxCollider> Boxes()
        {
            return SceneRunner.ActiveComponents().OfType<BoxCollider>().ToList();
        }
    }
}
