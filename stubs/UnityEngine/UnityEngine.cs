// A plain stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts and its
// start (example/) call, and the part of Unity's frame loop that the scripts rest on, run one fixed step at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        //the objects of the scene that is loaded
        public static List<GameObject> scene = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform = new Transform();

        public GameObject(string name) {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        /// <summary>
        /// Returns nothing here; Unity's StartCoroutine returns a Coroutine that can be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            Loop.Resume(routine);
        }

        public void Call(string message) {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    //Unity's frame loop: a step loads the scene asked for, runs Start once and FixedUpdate, then resumes coroutines
    public static class Loop
    {
        static float time;
        static List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

        public static bool idle => SceneManager.loading == null && routines.Count == 0;

        public static void Step() {
            var loading = SceneManager.loading;
            if (loading != null) {
                SceneManager.loading = null;
                SceneManager.active = loading;
                GameObject.scene.Clear();
                routines.Clear();
                SceneManager.scenes[loading]();
            }
            var scripts = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.started)) {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts) {
                script.Call("FixedUpdate");
            }
            time += Time.fixedDeltaTime;
            foreach (var waiting in routines.Where(r => r.at <= time).ToList()) {
                routines.Remove(waiting);
                Resume(waiting.routine);
            }
        }

        public static void Resume(IEnumerator routine) {
            if (routine.MoveNext()) {
                routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left = new Vector3(-1, 0, 0);
        public static Vector3 right = new Vector3(1, 0, 0);
        public static Vector3 up = new Vector3(0, 1, 0);
        public static Vector3 down = new Vector3(0, -1, 0);
        public static Vector3 forward = new Vector3(0, 0, 1);
        public static Vector3 back = new Vector3(0, 0, -1);

        public static Vector3 operator *(Vector3 v, float f) {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        /// <summary>
        /// Adds the translation to position along world axes; Unity's Translate defaults to the
        /// object's own axes, so a turned object would move differently there.
        /// </summary>
        public void Translate(Vector3 translation) {
            position += translation;
        }

        /// <summary>
        /// Adds axis times angle straight onto eulerAngles with no wrapping; Unity turns the
        /// rotation about the axis and reports eulerAngles within 0 to 360 degrees.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) {
            eulerAngles += axis * angle;
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public static class Debug
    {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        //set by Quit: the player ends at the end of the step
        public static bool quitting;

        /// <summary>
        /// Only sets the flag that Main's loop checks; in Unity, Quit shuts the player down and is
        /// ignored in the editor.
        /// </summary>
        public static void Quit() {
            quitting = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //how each scene is built, as Unity would from its scene file: the start fills it
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string active;
        public static string loading;

        public static void LoadScene(string sceneName) {
            loading = sceneName;
        }
    }
}
