// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not a rebuild of it:
// the members the cake scripts call, and the engine's own frame loop (Engine.RunFrame), which the host calls.
// It draws and plays nothing: a sound, an animation state or a scene load is written to the log instead.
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

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // As in Unity, an object destroyed with its scene compares equal to null.
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // A plain copy of a blank prefab: its name, place, scale and active state.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.SetActive(original.activeSelf);
            return clone;
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            // Only activeSelf is checked, so an object under a hidden parent still counts here,
            // unlike Unity, which goes by activeInHierarchy.
            return GameObject.scene.Where(o => includeInactive || o.activeSelf)
                .SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        // The parent's position plus the local one: no rotation or scale in this stand-in.
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            this.parent = parent;
            if (worldPositionStays) { position = world; }
        }
    }

    public class RectTransform : Transform { }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// Only an exact name matches; Unity also reads a name with slashes as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return scene.FirstOrDefault(o => o.activeSelf && o.name == name); }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                // A RectTransform takes the Transform's place, as in Unity.
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();

        internal object Send(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return destroyed || method == null ? null : method.Invoke(this, null);
        }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Send(methodName)); }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // A yield of anything but WaitForSeconds resumes at the current time. A coroutine
                // started in Start or Update therefore runs on after Update in that same frame,
                // whereas Unity resumes a yield of null in the next frame.
                coroutines.Add((routine, Time.time + (wait == null ? 0 : wait.seconds)));
            }
        }

        internal void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!destroyed && coroutine.resumeAt <= Time.time + 0.0001f)
                {
                    coroutines.Remove(coroutine);
                    StartCoroutine(coroutine.routine);
                }
            }
        }
    }

    // The engine's loop: Start once before the first Update, Update, then the coroutines whose wait is over.
    public static class Engine
    {
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours) { behaviour.Send("Update"); }
            foreach (MonoBehaviour behaviour in behaviours) { behaviour.ResumeCoroutines(); }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    // Set by the host, as the device would be.
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    // Set by the host before a frame: one touch held or none, the mouse button pressed this frame, the keys held.
    public static class Input
    {
        public static Vector2? touch;
        public static bool mouseButtonDown;
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { position = touch.Value }; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
    }

    public class Camera : Behaviour
    {
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

        // An orthographic camera at one world unit a pixel, with the screen's centre on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0);
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
        public static implicit operator bool(RaycastHit2D hit) { return hit.transform != null; }
    }

    public static class Physics2D
    {
        // Hits the first active object whose box collider holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored, so only a collider holding the origin is hit; Unity casts
            // along the direction and can hit colliders farther along the ray.
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                Vector3 centre = box.transform.position, scale = box.transform.localScale;
                if (Mathf.Abs(origin.x - centre.x) <= box.size.x * scale.x / 2 && Mathf.Abs(origin.y - centre.y) <= box.size.y * scale.y / 2)
                {
                    return new RaycastHit2D { transform = box.transform };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { Debug.Log("animation " + gameObject.name + " " + stateName); }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() { Debug.Log("sound " + gameObject.name); }
    }

    public class Sprite : Object { }

    public enum LogType { Log }

    public static class Application
    {
        public static Action<string, string, LogType> logMessageReceived;
    }

    public static class Debug
    {
        public static void Log(object message) { Application.logMessageReceived?.Invoke(message.ToString(), "", LogType.Log); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        /// <summary>
        /// An exact comparison, unlike Unity, whose == treats nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Ends the old scene: its objects are destroyed; the new scene's objects are the host's to build.
        public static void LoadScene(string sceneName)
        {
            // The old objects are destroyed at once; Unity finishes a LoadScene in the next frame.
            foreach (GameObject o in GameObject.scene)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            GameObject.scene.Clear();
            Debug.Log("scene " + sceneName);
        }
    }
}
