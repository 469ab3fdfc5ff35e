// Stand-in for Unity's engine (UnityEngine): only the types and members that src/ calls, with the
// engine's rules for them done for real. It draws nothing and has no physics geometry: the host
// (StandIn) says when two objects touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Components of type T on objects active in the hierarchy, those marked for destruction included.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            StandIn.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        /// <summary>Keeps the object (or the component's object) and its children through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>Destroys the object and its children at the end of the frame.</summary>
        public static void Destroy(GameObject target) => StandIn.destroying.Add(target);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool kept, destroyed;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            StandIn.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            StandIn.Added(component);
            return component;
        }

        /// <summary>The first object of that name active in the hierarchy, else null.</summary>
        public static GameObject Find(string name) => StandIn.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string value) => gameObject.CompareTag(value);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => StandIn.Step(new Coroutine(this, routine));

        /// <summary>Stops only the run that was started with this same iterator object.</summary>
        public void StopCoroutine(IEnumerator routine) => StandIn.coroutines.RemoveAll(c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => StandIn.coroutines.Remove(routine);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int frame;
        internal double wakeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Setting parent here leaves position untouched, and position never follows the parent,
        /// while Unity moves a child's world position with its parent.
        /// </summary>
        public Transform parent;
        public void Translate(Vector3 translation) => position = position + translation;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { G, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => StandIn.keys.Contains(key);
        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => StandIn.keysDown.Contains(key);

        /// <summary>
        /// Any axis name other than Horizontal reads the up and down arrows here. Unity throws for
        /// an axis its input manager does not define.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

        static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        /// <summary>
        /// Takes effect at once here, while Unity switches the resolution when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static void Quit() => StandIn.QuitCalled = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Transform transform { get; }
        internal Collision2D(Transform transform) => this.transform = transform;
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Records any name. Unity sets only parameters the controller defines and logs a warning
        /// otherwise.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public bool mute;
        public bool isPlaying { get; private set; }

        /// <summary>Kept within 0..1.</summary>
        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }
        /// <summary>
        /// With no clip to finish, isPlaying stays true until Stop. In Unity it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
