// Stand-in for the Unity engine, not Unity: only what the game's scripts and the host call, run by a
// plain frame loop (Engine.Frame) that the host drives, with no rendering, physics or real sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Equals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static void Destroy(GameObject obj) => Engine.destroy.Add(obj);
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
        public static T FindObjectOfType<T>() where T : Component => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when assigning a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Frame here; Unity calls it during AddComponent when the
            // object is active.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position that stays put when the parent moves; in Unity a child moves with its
        /// parent.
        /// </summary>
        public Vector3 position;
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the routine to its first yield at once; the frame loop resumes it from then on.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add(new Routine { owner = this, steps = routine, frame = Engine.frame });
            }
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public int frame;
    }

    public class WaitForSeconds
    {
        internal float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public class WaitForEndOfFrame
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class Space : Attribute
    {
        public Space(float height)
        {
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    // A box of size around its object's position; overlaps send the trigger messages.
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider is only a base class, and the box with a size is BoxCollider.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CanvasGroup : Component
    {
        private float alphaValue = 1;
        public bool interactable = true;
        public float alpha { get => alphaValue; set => alphaValue = Math.Clamp(value, 0f, 1f); }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Stays true once played; Unity's isPlaying is read-only and turns false when playback
        /// ends or is stopped.
        /// </summary>
        public bool isPlaying;
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound: " + gameObject.name);
        }
    }

    // Looks along +Z from its object's position with a 60 degree vertical field of view.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Rotation is ignored here; Unity's projection uses the camera's rotation and fieldOfView.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            float z = point.z - eye.z, focal = Screen.height / 2f / MathF.Tan(MathF.PI / 6);
            return new Vector3(Screen.width / 2f + (point.x - eye.x) / z * focal, Screen.height / 2f + (point.y - eye.y) / z * focal, z);
        }
    }

    public enum KeyCode
    {
        E
    }

    public static class Input
    {
        internal static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s; Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool hasQuit;
        public static void Quit()
        {
            hasQuit = true;
            Console.WriteLine("Quit");
        }
    }

    // The engine's loop: the host fills the scene table and calls Frame, one fixed step each.
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene = -1;
        internal static int? load;
        internal static int frame;
        internal static List<GameObject> destroy = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Run(float seconds)
        {
            for (int i = (int)MathF.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame(KeyCode? key = null)
        {
            Input.pressed = key;
            frame++;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            behaviours.ForEach(b => Send(b, "FixedUpdate"));
            Triggers();
            behaviours.ForEach(b => Send(b, "Update"));
            foreach (Routine r in routines.ToList())
            {
                object wait = r.steps.Current;
                // Only destruction ends a routine here; Unity also stops an object's coroutines
                // when the object is deactivated.
                if (r.owner.destroyed)
                {
                    routines.Remove(r);
                }
                else if (wait is WaitForSeconds w ? Time.time >= w.until : wait is WaitForEndOfFrame || r.frame < frame)
                {
                    r.frame = frame;
                    if (!r.steps.MoveNext())
                    {
                        routines.Remove(r);
                    }
                }
            }
            destroy.ForEach(Remove);
            destroy.Clear();
            Input.pressed = null;
            if (load is int index)
            {
                load = null;
                objects.Where(o => !o.kept).ToList().ForEach(Remove);
                scene = index;
                Console.WriteLine("Scene " + index);
                scenes[index]();
            }
        }

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private static void Remove(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }

        // Enter and exit reach both objects; a collider that is gone or inactive just drops out.
        private static void Triggers()
        {
            List<Collider> colliders = Live<Collider>();
            // Any two overlapping active boxes raise trigger messages here, each pair in both
            // orders; Unity needs isTrigger set and a Rigidbody on one of the pair.
            var now = new HashSet<(Collider, Collider)>(from a in colliders from b in colliders where a != b && Overlap(a, b) select (a, b));
            foreach (var (a, b) in now.Except(touching))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", b));
            }
            foreach (var (a, b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerExit", b));
            }
            touching = now;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y && Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the frame's end: every object not kept is destroyed and the host's scene is built.
        public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
    }
}
