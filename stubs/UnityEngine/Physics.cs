// Stand-in for the engine's cameras, colliders and 2D bodies: an orthographic camera of one unit a pixel, box ray tests, contacts reported by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : allCameras.FirstOrDefault();
            }
        }

        public static Camera[] allCameras
        {
            get { return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // The camera's rotation and size are ignored and the depth in p.z passes through
            // unchanged, whereas Unity maps the point through the camera's view and projection.
            return new Vector3(p.x - Screen.width / 2f + c.x, p.y - Screen.height / 2f + c.y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(w.x - c.x + Screen.width / 2f, w.y - c.y + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class Collider : Behaviour
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size3 = Vector3.Scale(size, s);
                // Rotation is left out of the box, whereas Unity's bounds enclose the rotated
                // collider.
                return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Mathf.Abs(size3.x), Mathf.Abs(size3.y), Mathf.Abs(size3.z)));
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        // Enabled colliders of active objects whose box holds the ray's x and y, nearest (lowest z) first.
        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            // The distance argument is never read, so a hit at any depth counts, whereas Unity
            // stops at that distance.
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled || c.destroyed) continue;
                    Bounds b = col.bounds;
                    if (ray.origin.x >= b.min.x && ray.origin.x <= b.max.x && ray.origin.y >= b.min.y && ray.origin.y <= b.max.y)
                        hits.Add(new RaycastHit { collider = col, distance = b.center.z - ray.origin.z });
                }
            }
            return hits.Select((h, i) => (h, i)).OrderBy(p => p.h.distance).ThenByDescending(p => p.i).Select(p => p.h).ToArray();
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }

        // Host side: contacts between two objects, reported to both as the engine would.
        static bool Touching(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            return a.activeInHierarchy && b.activeInHierarchy && ca != null && cb != null && ca.enabled && cb.enabled;
        }

        // Contacts begun by a collision and not yet ended.
        internal static readonly List<GameObject[]> contacts = new List<GameObject[]>();

        public static void Report(string message, GameObject a, GameObject b)
        {
            if (!Touching(a, b)) return;
            if (message == "OnCollisionEnter2D") contacts.Add(new[] { a, b });
            if (message == "OnCollisionExit2D") contacts.RemoveAll(c => c[0] == a && c[1] == b || c[0] == b && c[1] == a);
            Send(message, a, b);
        }

        // Each physics step: a contact whose object is switched off, or whose collider is disabled, ends with an exit.
        internal static void EndLost()
        {
            foreach (GameObject[] c in contacts.Where(c => !Touching(c[0], c[1])).ToList())
            {
                contacts.Remove(c);
                Send("OnCollisionExit2D", c[0], c[1]);
            }
        }

        static void Send(string message, GameObject a, GameObject b)
        {
            bool trigger = message.StartsWith("OnTrigger");
            a.SendMessage(message, trigger ? (object)b.GetComponent<Collider2D>() : new Collision2D { gameObject = b, collider = b.GetComponent<Collider2D>() }, SendMessageOptions.DontRequireReceiver);
            b.SendMessage(message, trigger ? (object)a.GetComponent<Collider2D>() : new Collision2D { gameObject = a, collider = a.GetComponent<Collider2D>() }, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 force;

        public void AddForce(Vector2 f) { force = force + f; }
    }
}
