// Stand-in for the Unity engine, which can't be had here: named objects and their components in memory,
// and the host's side (Player), the player loop that the example and the tests drive.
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

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.components = original.components.Select(part => (Component)part.MemberwiseClone()).ToList();
            copy.components.ForEach(part => part.gameObject = copy);
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Destroying a component does nothing in this stub, unlike Unity, which removes the
        /// component from its object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject gone)
            {
                // A delay of zero removes the object at once here, whereas Unity destroys an
                // object only after the current Update loop.
                Player.After(t, () => Player.Scene.Remove(gone));
            }
        }
    }

    public class GameObject : Object
    {
        public List<Component> components = new();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.Scene.Add(this);
        }

        public static GameObject Find(string name) => Player.Scene.Find(g => g.activeSelf && g.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        /// <summary>
        /// A method that no component has is silently skipped here, whereas Unity by default logs
        /// an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var part in components.ToArray())
            {
                Player.Call(part, methodName);
            }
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
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Player.After(time, () =>
            {
                if (Player.Scene.Contains(gameObject))
                {
                    Player.Call(this, methodName);
                }
            });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Player.Routines.Add(routine);
            }
        }
    }

    public static class Player
    {
        public static List<GameObject> Scene = new();
        public static List<IEnumerator> Routines = new();
        public static float time;
        static List<(float at, Action act)> timers = new();

        public static void Reset()
        {
            Scene.Clear();
            Routines.Clear();
            timers.Clear();
            time = 0;
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.Log.Clear();
        }

        // A blank object kept out of play, to be cloned by Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Scene.Remove(prefab);
            return prefab;
        }

        internal static void After(float delay, Action act)
        {
            if (delay <= 0)
            {
                act();
            }
            else
            {
                timers.Add((time + delay, act));
            }
        }

        internal static void Call(Component part, string methodName)
        {
            part.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(part, null);
        }

        // Starts, Updates, due Invokes and Destroys, then coroutines, at the frame's end.
        public static void Frame(float deltaTime = 1 / 60f)
        {
            var scripts = Scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf && Scene.Contains(s.gameObject)))
            {
                Call(script, "Update");
            }
            time += deltaTime;
            foreach (var due in timers.Where(t => t.at <= time).OrderBy(t => t.at).ToList())
            {
                timers.Remove(due);
                due.act();
            }
            foreach (var routine in Routines.ToList())
            {
                Routines.Remove(routine);
                if (routine.MoveNext())
                {
                    Routines.Add(routine);
                }
            }
        }
    }
}
