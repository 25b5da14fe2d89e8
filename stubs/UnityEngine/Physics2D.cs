// Stand-in for the Unity engine's 2-D physics: plain. Bodies move by their velocity with gravity; a body
// that moves into a non-trigger collider stops against it (axis-aligned boxes only, rotation ignored);
// overlaps raise OnTriggerEnter2D/Stay2D/Exit2D and touches OnCollisionEnter2D/Stay2D/Exit2D; Linecast and
// Raycast work on the same boxes; IgnoreCollision and IgnoreLayerCollision are kept. OverlapPoint on a
// polygon collider tests the polygon itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Provides 2-D colliders, rigidbodies and queries, all working on world-axis boxes built from
    /// each collider's size, offset and scale. Raycasts and linecasts clip the ray against the box
    /// of each live collider in the mask and return the hits sorted by distance, and OverlapPoint
    /// returns the first such collider that contains the point. Simulate moves each simulated,
    /// non-static body by its pending MovePosition target or by its gravity-updated velocity, then
    /// rebuilds the sets of touching and overlapping collider pairs. Comparing these sets with the
    /// previous step's sets sends enter, stay and exit messages to both colliders' objects and to
    /// their rigidbodies' objects.
    /// </summary>
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2 }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask() { names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI"; }

        // Host side: the project's layer names, as its physics settings hold them.
        public static void SetLayerName(int layer, string name) { names[layer] = name; }

        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal virtual Vector2 LocalSize { get { return Vector2.zero; } }
        /// <summary>
        /// The box is the collider's local size times the lossy scale, centred on the transformed
        /// offset, and rotation is ignored; circles and capsules count as their enclosing boxes,
        /// unlike Unity, whose shapes rotate and collide by their true outline.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var size = new Vector3(Mathf.Abs(LocalSize.x * s.x), Mathf.Abs(LocalSize.y * s.y), 0);
                return new Bounds(transform.TransformPoint(offset), size);
            }
        }
        public virtual bool OverlapPoint(Vector2 point) { return Physics2D.Contains(bounds, point); }
        internal bool Live { get { return go != null && !destroyed && enabled && go.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }

    public class PolygonCollider2D : Collider2D
    {
        readonly List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };
        /// <summary>
        /// Setting pathCount only adds empty paths and never removes any, unlike Unity, where a
        /// lower count drops the paths past it.
        /// </summary>
        public int pathCount { get { return paths.Count; } set { while (paths.Count < value) paths.Add(new Vector2[0]); } }
        public void SetPath(int index, Vector2[] points) { pathCount = index + 1; paths[index] = points; }
        public Vector2[] GetPath(int index) { return paths[index]; }
        // Inside the shape itself, not only its box: a point inside an odd number of paths (even-odd rule).
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 p = (Vector2)transform.InverseTransformPoint(point) - offset;
            bool inside = false;
            foreach (var path in paths)
                for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
                    if ((path[i].y > p.y) != (path[j].y > p.y) && p.x < path[j].x + (path[i].x - path[j].x) * (p.y - path[j].y) / (path[i].y - path[j].y))
                        inside = !inside;
            return inside;
        }
        internal override Vector2 LocalSize
        {
            get
            {
                var all = paths.SelectMany(p => p).ToArray();
                if (all.Length == 0) return Vector2.zero;
                return new Vector2(all.Max(p => p.x) - all.Min(p => p.x), all.Max(p => p.y) - all.Min(p => p.y));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool simulated = true, freezeRotation;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public RigidbodyConstraints2D constraints;
        internal Vector2? moveTo;
        public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public void MovePosition(Vector2 target) { moveTo = target; }
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // The Force mode changes velocity at once by force times fixedDeltaTime over mass,
            // rather than during the next physics step as in Unity.
            velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers = true;
        static readonly HashSet<(int, int)> ignoredPairs = new HashSet<(int, int)>();
        static readonly bool[,] ignoredLayers = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touches = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.001f;

        internal static void ResetState()
        {
            ignoredPairs.Clear(); Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
            triggers.Clear(); touches.Clear(); gravity = new Vector2(0, -9.81f);
        }

        static (int, int) Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (a == null || b == null) return;
            if (ignore) ignoredPairs.Add(Key(a, b)); else ignoredPairs.Remove(Key(a, b));
        }
        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        static bool Ignored(Collider2D a, Collider2D b)
        {
            return ignoredLayers[a.gameObject.layer, b.gameObject.layer] || ignoredPairs.Contains(Key(a, b));
        }

        internal static bool Contains(Bounds b, Vector2 p)
        {
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }

        static bool Overlap(Bounds a, Bounds b, float skin)
        {
            return a.min.x < b.max.x + skin && a.max.x > b.min.x - skin && a.min.y < b.max.y + skin && a.max.y > b.min.y - skin;
        }

        static List<Collider2D> Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.Live).ToList();
        }

        // ---- queries ----
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var all = LinecastAll(start, end, layerMask);
            return all.Length > 0 ? all[0] : new RaycastHit2D();
        }
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) { return LinecastAll(start, end, DefaultRaycastLayers); }
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            var d = end - start;
            return Cast(start, d.normalized, d.magnitude, layerMask);
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction.normalized, distance, layerMask);
        }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger) && c.OverlapPoint(point));
        }

        static RaycastHit2D[] Cast(Vector2 origin, Vector2 dir, float length, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (!queriesHitTriggers && c.isTrigger)) continue;
                float t;
                Vector2 normal;
                if (SegmentHitsBox(origin, dir, length, c.bounds, out t, out normal))
                    hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, distance = t, fraction = length > 0 && !float.IsInfinity(length) ? t / length : 0, normal = normal });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool SegmentHitsBox(Vector2 o, Vector2 d, float length, Bounds b, out float t, out Vector2 normal)
        {
            float tmin = 0, tmax = length;
            normal = Vector2.zero;
            t = 0;
            for (int axis = 0; axis < 2; axis++)
            {
                float origin = axis == 0 ? o.x : o.y, dirc = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(dirc) < 1e-8f) { if (origin < lo || origin > hi) return false; continue; }
                float t1 = (lo - origin) / dirc, t2 = (hi - origin) / dirc;
                var n = axis == 0 ? new Vector2(-Mathf.Sign(dirc), 0) : new Vector2(0, -Mathf.Sign(dirc));
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; normal = n; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

        // ---- simulation ----
        internal static void Simulate(float dt)
        {
            // Moves each body along x and then y, cutting the step at the first non-trigger box in
            // the way and zeroing that velocity component, unlike Unity's solver, which does not
            // split movement by axis and applies bounce and friction.
            if (dt <= 0) return;
            var colliders = Colliders();
            var bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var newTouches = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.simulated || body.bodyType == RigidbodyType2D.Static) continue;
                var own = colliders.Where(c => (object)bodyOf[c] == body).ToList();
                Vector2 move;
                if (body.moveTo.HasValue) { move = body.moveTo.Value - body.position; body.moveTo = null; }
                else
                {
                    if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity += gravity * body.gravityScale * dt;
                    move = body.velocity * dt;
                }
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) { move.x = 0; body.velocity.x = 0; }
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) { move.y = 0; body.velocity.y = 0; }
                if (body.bodyType == RigidbodyType2D.Kinematic) { body.position += move; continue; }
                for (int axis = 0; axis < 2; axis++)
                {
                    float amount = axis == 0 ? move.x : move.y;
                    if (amount == 0) continue;
                    foreach (var mine in own.Where(c => !c.isTrigger))
                        foreach (var other in colliders)
                        {
                            if (other.isTrigger || own.Contains(other) || Ignored(mine, other)) continue;
                            amount = Block(mine.bounds, other.bounds, axis, amount, mine, other, newTouches);
                        }
                    var p = body.position;
                    if (axis == 0) { p.x += amount; if (amount != move.x) body.velocity.x = 0; }
                    else { p.y += amount; if (amount != move.y) body.velocity.y = 0; }
                    body.position = p;
                }
            }
            // Bodies that rest against a collider keep touching it.
            var box = colliders.ToDictionary(c => c, c => c.bounds);
            foreach (var a in colliders.Where(c => !c.isTrigger && (object)bodyOf[c] != null))
                foreach (var b in colliders)
                    if (a != b && !b.isTrigger && (object)bodyOf[b] != bodyOf[a] && Overlap(box[a], box[b], Skin * 2) && !Ignored(a, b))
                        newTouches.Add(Pair(a, b));
            Report(touches, newTouches, "OnCollisionEnter2D", "OnCollisionStay2D", "OnCollisionExit2D", true);
            touches = newTouches;

            var newTriggers = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    object ra = bodyOf[a], rb = bodyOf[b];
                    if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null)) continue;
                    if (ra != null && ra == rb) continue;
                    if (Overlap(box[a], box[b], 0) && !Ignored(a, b)) newTriggers.Add(Pair(a, b));
                }
            Report(triggers, newTriggers, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", false);
            triggers = newTriggers;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) { return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a); }

        // How far the box may go along the axis before it meets the other box.
        static float Block(Bounds mine, Bounds other, int axis, float amount, Collider2D a, Collider2D b, HashSet<(Collider2D, Collider2D)> touched)
        {
            bool overlapOther = axis == 0
                ? mine.min.y < other.max.y - Skin && mine.max.y > other.min.y + Skin
                : mine.min.x < other.max.x - Skin && mine.max.x > other.min.x + Skin;
            if (!overlapOther) return amount;
            float lo = axis == 0 ? mine.min.x : mine.min.y, hi = axis == 0 ? mine.max.x : mine.max.y;
            float olo = axis == 0 ? other.min.x : other.min.y, ohi = axis == 0 ? other.max.x : other.max.y;
            if (amount > 0 && hi <= olo + Skin && hi + amount > olo) { touched.Add(Pair(a, b)); return Mathf.Max(0, olo - hi); }
            if (amount < 0 && lo >= ohi - Skin && lo + amount < ohi) { touched.Add(Pair(a, b)); return Mathf.Min(0, ohi - lo); }
            return amount;
        }

        static void Report(HashSet<(Collider2D, Collider2D)> before, HashSet<(Collider2D, Collider2D)> now, string enter, string stay, string exit, bool collision)
        {
            foreach (var p in now) Send(p, before.Contains(p) ? stay : enter, collision);
            foreach (var p in before) if (!now.Contains(p) && p.Item1 && p.Item2) Send(p, exit, collision);
        }

        static void Send((Collider2D, Collider2D) p, string message, bool collision)
        {
            Deliver(p.Item1, p.Item2, message, collision);
            if (p.Item1 && p.Item2) Deliver(p.Item2, p.Item1, message, collision);
        }

        static void Deliver(Collider2D self, Collider2D other, string message, bool collision)
        {
            if (!self || !other || !self.gameObject.activeInHierarchy) return;
            object arg = collision
                ? (object)new Collision2D { collider = other, otherCollider = self, relativeVelocity = (other.attachedRigidbody ? other.attachedRigidbody.velocity : Vector2.zero) - (self.attachedRigidbody ? self.attachedRigidbody.velocity : Vector2.zero) }
                : other;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var body = self.attachedRigidbody;
            if (body && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
