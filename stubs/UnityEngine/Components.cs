// Stand-in for the Unity engine's built-in components, physics, Unity UI and the ad service (a
// plain engine stand-in, not Unity's code): data components with plain fields, boxes for physics,
// and an ad service whose viewer always watches to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Vector2 pixelOffset;
    }

    public class Light : Behaviour { }

    public class Canvas : Behaviour { }

    public class Animation : Behaviour
    {
        /// <summary>The clip of the last CrossFade.</summary>
        public string crossFaded;

        /// <summary>
        /// Only records the clip name; Unity's CrossFade blends animations.
        /// </summary>
        public void CrossFade(string animation) { crossFaded = animation; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        /// <summary>
        /// Prints the clip name and plays no sound, unlike Unity's AudioSource.
        /// </summary>
        public void Play() { Console.WriteLine("play " + (clip ? clip.name : "")); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Console.WriteLine("play " + (clip ? clip.name : ""));
        }
    }

    /// <summary>Plays for duration seconds from creation or Play, then is stopped.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool enableEmission = true;
        float playedAt = Time.time;

        public bool isStopped { get { return Time.time - playedAt >= duration; } }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                if (!ps.isStopped) return true;
            return false;
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                ps.playedAt = Time.time;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box in world space: center and size in the object's space, scaled.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays aligned to the world axes however the object is turned, while a Unity
        /// BoxCollider rotates with its transform.
        /// </summary>
        internal bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale) / 2;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            min = c - s;
            max = c + s;
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        internal Collider collider;
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }

        static List<BoxCollider> Boxes()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in Host.objects)
                foreach (Component c in go.components)
                    if (c is BoxCollider box && box.Bounds(out _, out _)) boxes.Add(box);
            return boxes;
        }

        /// <summary>The nearest box along the ray; a box that holds the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (BoxCollider box in Boxes())
            {
                box.Bounds(out Vector3 min, out Vector3 max);
                float near = 0, far = float.MaxValue;
                bool inside = true, miss = false;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Get(origin, axis), dir = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
                    inside &= o >= lo && o <= hi;
                    if (Math.Abs(dir) < 1e-9f) { miss |= o < lo || o > hi; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || miss || near > far || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { point = origin + d * near, collider = box, transform = box.transform };
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        /// <summary>OnTriggerEnter / Stay / Exit for overlapping boxes where one is a trigger.</summary>
        internal static void SendTriggers()
        {
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    a.Bounds(out Vector3 amin, out Vector3 amax);
                    b.Bounds(out Vector3 bmin, out Vector3 bmax);
                    if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z)
                        now.Add((a, b));
                }
            foreach ((BoxCollider a, BoxCollider b) in now)
                Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((BoxCollider a, BoxCollider b) in touching)
                if (!now.Contains((a, b)) && a && b) Send(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Send(BoxCollider a, BoxCollider b, string message)
        {
            foreach (Component c in a.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb && b) Host.Call(mb, message, b);
            foreach (Component c in b.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb && a) Host.Call(mb, message, a);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;

        /// <summary>
        /// Always false here, since Show finishes at once.
        /// </summary>
        public static bool isShowing { get { return false; } }

        public static void Initialize(string appId, bool testMode) { initialized = true; }

        public static bool IsReady(string zoneId) { return initialized; }

        /// <summary>The viewer watches to the end.</summary>
        public static void Show(string zoneId, ShowOptions options) { options.resultCallback(ShowResult.Finished); }
    }
}
