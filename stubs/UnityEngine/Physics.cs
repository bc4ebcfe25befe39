// Stand-in for Unity (UnityEngine): 2D physics with boxes only, no gravity, plus layers and the camera ray.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        /// <summary>
        /// Step never reads this field and the enum has only None, so no position or rotation
        /// freezing happens, unlike Unity's constraints.
        /// </summary>
        public RigidbodyConstraints2D constraints;
        float bodyMass = 1f;

        public float mass
        {
            get => bodyMass;
            set => bodyMass = Math.Clamp(value, 0.0001f, 1000000f);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Force ? Time.deltaTime : 1f) / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1f, 1f); // host-side: the box, before the object's scale

        // the rigidbody on this object or the nearest one above it
        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                        return rb;
                return null;
            }
        }

        // the box that holds the scaled, rotated collider: centre and half size
        internal (Vector2 centre, Vector2 half) Box()
        {
            // Collisions and raycasts use this axis-aligned box, so a rotated collider acts larger
            // than its shape; Unity tests the rotated box itself.
            Vector3 s = transform.lossyScale;
            Vector3 ex = transform.rotation * new Vector3(size.x * s.x / 2f, 0f, 0f);
            Vector3 ey = transform.rotation * new Vector3(0f, size.y * s.y / 2f, 0f);
            return (transform.position, new Vector2(MathF.Abs(ex.x) + MathF.Abs(ey.x), MathF.Abs(ex.y) + MathF.Abs(ey.y)));
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) => gameObject = other;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
        int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // a name Unity's project settings would hold gets the next free layer from 8 up
        public static int NameToLayer(string layerName)
        {
            // Any unknown name is given a new layer here, while Unity's NameToLayer returns -1 for
            // a name not defined in the project settings.
            if (!layers.TryGetValue(layerName, out int layer))
                layers[layerName] = layer = Math.Max(7, layers.Values.Max()) + 1;
            return layer;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
                ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
            else
                ignored.Remove((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        static List<Collider2D> Colliders()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject o in Host.objects)
                foreach (Component c in o.components)
                    if (c is Collider2D collider && collider.enabled && o.activeInHierarchy)
                        colliders.Add(collider);
            return colliders;
        }

        // nearest box met within distance on a layer in the mask; a box that holds the origin is met at 0
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            var hit = new RaycastHit2D();
            float nearest = distance;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0)
                    continue;
                var (centre, half) = c.Box();
                float enter = 0f, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                    float min = (axis == 0 ? centre.x : centre.y) - (axis == 0 ? half.x : half.y);
                    float max = min + 2f * (axis == 0 ? half.x : half.y);
                    if (MathF.Abs(d) < 1e-6f)
                    {
                        if (o < min || o > max)
                            exit = -1f;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    enter = MathF.Max(enter, MathF.Min(t1, t2));
                    exit = MathF.Min(exit, MathF.Max(t1, t2));
                }
                if (enter <= exit && enter <= nearest && (hit.collider == null || enter < nearest))
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        // one physics step: bodies move, solid boxes that overlap push apart, then the messages are sent
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D rb in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                rb.velocity = rb.velocity * (1f / (1f + rb.drag * dt));
                rb.transform.position += (Vector3)(rb.velocity * dt);
                rb.transform.rotation = Quaternion.Euler(0f, 0f, rb.angularVelocity * dt) * rb.transform.rotation;
            }
            List<Collider2D> colliders = Colliders();
            var bodies = colliders.Select(c => c.body).ToList();
            var boxes = colliders.Select(c => c.Box()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    var (ca, ha) = boxes[i];
                    var (cb, hb) = boxes[j];
                    float ox = ha.x + hb.x - MathF.Abs(ca.x - cb.x), oy = ha.y + hb.y - MathF.Abs(ca.y - cb.y);
                    int la = a.gameObject.layer, lb = b.gameObject.layer;
                    if (ox <= 0f || oy <= 0f || ReferenceEquals(ra, rb) || ignored.Contains((Math.Min(la, lb), Math.Max(la, lb))))
                        continue;
                    bool first = !touching.Contains((a, b));
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = first ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        Host.Send(a.gameObject, message, b);
                        Host.Send(b.gameObject, message, a);
                        continue;
                    }
                    Vector2 normal = ox < oy ? new Vector2(cb.x < ca.x ? -1f : 1f, 0f) : new Vector2(0f, cb.y < ca.y ? -1f : 1f);
                    Separate(ra, rb, normal, MathF.Min(ox, oy));
                    // Solid contacts send only OnCollisionEnter2D; Unity also sends
                    // OnCollisionStay2D every step and OnCollisionExit2D when they part, which
                    // this stub never does.
                    if (first)
                    {
                        Host.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        Host.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            foreach (var (a, b) in touching.Except(now).ToList())
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Send(a.gameObject, "OnTriggerExit2D", b);
                    Host.Send(b.gameObject, "OnTriggerExit2D", a);
                }
            touching = now;
        }

        // pushes the bodies apart along the normal (from a to b) and exchanges their velocity elastically;
        // a collider with no rigidbody does not move
        static void Separate(Rigidbody2D a, Rigidbody2D b, Vector2 normal, float depth)
        {
            float wa = a == null ? 0f : 1f / a.mass, wb = b == null ? 0f : 1f / b.mass;
            float va = a == null ? 0f : a.velocity.x * normal.x + a.velocity.y * normal.y;
            float vb = b == null ? 0f : b.velocity.x * normal.x + b.velocity.y * normal.y;
            // The factor 2 gives a fully elastic bounce, while Unity's default 2D physics material
            // has zero bounciness, so bodies there do not rebound by default.
            float impulse = va > vb ? 2f * (va - vb) / (wa + wb) : 0f;
            if (a != null)
            {
                a.transform.position -= (Vector3)(normal * (depth * wa / (wa + wb)));
                a.velocity -= normal * (impulse * wa);
            }
            if (b != null)
            {
                b.transform.position += (Vector3)(normal * (depth * wb / (wa + wb)));
                b.velocity += normal * (impulse * wb);
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    // no screen: a screen point is measured in world units from the camera's centre
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray { origin = new Vector3(transform.position.x + pos.x, transform.position.y + pos.y, transform.position.z) };
    }
}
