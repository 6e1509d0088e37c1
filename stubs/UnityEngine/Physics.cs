// Stand-in for Unity's physics: sphere Colliders with trigger/collision enter/exit checks, Rigidbody forces (no integration), line casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is a sphere, and overlaps raise enter callbacks even when neither side has a
    /// Rigidbody, which Unity requires on one side; exits raise OnTriggerExit only, never
    /// OnCollisionExit as Unity does.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        bool isEnabled = true;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }

        /// <summary>
        /// Adds the force straight to velocity, ignoring mass and time step, unlike Unity's default
        /// ForceMode.Force.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force; }
        /// <summary>
        /// The position is ignored, so no spin results, unlike Unity, which also applies torque.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { colliders.Clear(); touching.Clear(); }

        static bool Live(Collider c) { return !c.destroyed && c.enabled && EngineHost.InScene(c.gameObject); }

        internal static void Check()
        {
            List<Collider> live = colliders.FindAll(Live);
            int count = live.Count;
            Transform[] roots = new Transform[count];
            Vector3[] pos = new Vector3[count];
            float[] rad = new float[count];
            for (int i = 0; i < count; i++) { roots[i] = live[i].transform.root; pos[i] = live[i].transform.position; rad[i] = live[i].radius; }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
            for (int i = 0; i < count; i++)
                for (int j = i + 1; j < count; j++)
                {
                    float r = rad[i] + rad[j], dx = pos[i].x - pos[j].x, dy = pos[i].y - pos[j].y, dz = pos[i].z - pos[j].z;
                    if (dx * dx + dy * dy + dz * dz > r * r || ReferenceEquals(roots[i], roots[j])) continue;
                    (Collider, Collider) pair = (live[i], live[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair)) enter.Add(pair);
                }
            List<(Collider, Collider)> exit = new List<(Collider, Collider)>();
            foreach ((Collider, Collider) p in touching) if (!now.Contains(p)) exit.Add(p);
            touching = now;
            foreach ((Collider a, Collider b) in enter)
            {
                if (!Live(a) || !Live(b)) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    EngineHost.SendToObject(a.gameObject, "OnTriggerEnter", b);
                    if (Live(a) && Live(b)) EngineHost.SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    EngineHost.SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
                    if (Live(a) && Live(b)) EngineHost.SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            foreach ((Collider a, Collider b) in exit)
            {
                if (!Live(a) || !Live(b) || !(a.isTrigger || b.isTrigger)) continue;
                EngineHost.SendToObject(a.gameObject, "OnTriggerExit", b);
                if (Live(a) && Live(b)) EngineHost.SendToObject(b.gameObject, "OnTriggerExit", a);
            }
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Cast(start, end - start, (end - start).magnitude, out hitInfo);
        }

        static bool Cast(Vector3 start, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            float best = float.PositiveInfinity;
            foreach (Collider c in colliders.ToArray())
            {
                // Triggers are always skipped here; Unity's Linecast hits them by default through
                // Physics.queriesHitTriggers.
                if (c.isTrigger || !Live(c)) continue;
                Vector3 center = c.transform.position;
                Vector3 m = start - center;
                float cc = Vector3.Dot(m, m) - c.radius * c.radius;
                if (cc <= 0f) continue;
                float b = Vector3.Dot(m, dir);
                float disc = b * b - cc;
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > maxDistance || t >= best) continue;
                best = t;
                Vector3 point = start + dir * t;
                hitInfo = new RaycastHit { point = point, normal = (point - center).normalized, collider = c };
            }
            return best < float.PositiveInfinity;
        }
    }
}
