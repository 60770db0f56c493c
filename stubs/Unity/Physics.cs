// Stand-in for the Unity engine's physics: plain axis-aligned boxes, triggers, a character controller
// that lands on boxes, and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal bool Solid { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
        internal virtual (Vector3 min, Vector3 max) Bounds() { var p = transform.position; return (p, p); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override (Vector3, Vector3) Bounds() { var c = transform.position + center; return (c - size / 2, c + size / 2); }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;
        public bool isGrounded { get; private set; }

        internal override (Vector3, Vector3) Bounds()
        {
            var c = transform.position + center;
            var half = new Vector3(radius, height / 2, radius);
            return (c - half, c + half);
        }

        /// <summary>Moves by motion; falling onto the top of a solid box below stops there (grounded).</summary>
        public void Move(Vector3 motion)
        {
            float bottom = transform.position.y + center.y - height / 2;
            var end = transform.position + motion;
            isGrounded = false;
            foreach (var box in Physics.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject))
            {
                var (min, max) = box.Bounds();
                bool over = end.x >= min.x - radius && end.x <= max.x + radius && end.z >= min.z - radius && end.z <= max.z + radius;
                if (over && bottom >= max.y - 0.01f && bottom + motion.y <= max.y)
                {
                    end.y = max.y - center.y + height / 2;
                    isGrounded = true;
                }
            }
            transform.position = end;
        }
    }

    public static class Physics
    {
        static HashSet<(CharacterController, BoxCollider)> touching = new HashSet<(CharacterController, BoxCollider)>();

        internal static IEnumerable<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Solid).ToList();
        }

        /// <summary>Raises OnTriggerEnter/OnTriggerExit on both objects as controller boxes start or stop overlapping trigger boxes.</summary>
        internal static void Step()
        {
            var all = Colliders().ToList();
            var now = new HashSet<(CharacterController, BoxCollider)>();
            foreach (var cc in all.OfType<CharacterController>())
                foreach (var box in all.OfType<BoxCollider>().Where(b => b.isTrigger && Overlap(cc.Bounds(), b.Bounds())))
                    now.Add((cc, box));
            foreach (var (cc, box) in now.Where(p => !touching.Contains(p)).ToList()) Raise("OnTriggerEnter", cc, box);
            foreach (var (cc, box) in touching.Where(p => !now.Contains(p) && p.Item1.Solid && p.Item2.Solid).ToList()) Raise("OnTriggerExit", cc, box);
            touching = now;
        }

        static void Raise(string message, CharacterController cc, BoxCollider box)
        {
            // Disabled behaviours get no message here, although Unity sends trigger messages to
            // disabled MonoBehaviours as well.
            foreach (var b in box.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.enabled) Engine.Send(b, message, cc);
            foreach (var b in cc.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.enabled) Engine.Send(b, message, box);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;
        }

        /// <summary>The nearest enabled collider box within range; boxes the ray starts inside are skipped.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // layerMask is ignored, so every solid collider can be hit, while Unity skips
            // colliders on layers outside the mask.
            hitInfo = default;
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                var (min, max) = c.Bounds();
                float near = 0, far = float.MaxValue;
                bool inside = true, miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(min, i), hi = Axis(max, i);
                    if (o < lo || o > hi) inside = false;
                    if (Math.Abs(d) < 1e-6f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || inside || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }
}
