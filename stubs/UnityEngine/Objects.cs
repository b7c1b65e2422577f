// Stands in for the Unity engine: game objects, their components, scripts and coroutines.
// Only what the scripts and the example call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        // The objects of the scene that is running, in the order they were made.
        internal static List<GameObject> scene = new List<GameObject>();

        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.Find(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                component.Send("Awake");
                component.Send("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return component as T;
                }
            }
            return null;
        }

        // Sends a message to every component of the object that has it.
        internal void Send(string message, object value)
        {
            foreach (Component component in components.ToArray())
            {
                component.Send(message, value);
            }
        }
    }

    public class Component
    {
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        // Calls the method of that name when the component's class has one, public or not, as the
        // engine does with Start, Update and the rest.
        internal void Send(string message, params object[] args)
        {
            MethodInfo method;
            if (false == messages.TryGetValue((GetType(), message), out method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            if (method != null)
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal bool started;
        List<Routine> routines = new List<Routine>();

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            Routine added = new Routine { body = routine };
            routines.Add(added);
            Step(added);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        // Resumes each routine whose wait is over: null waits for the next frame, WaitForSeconds
        // for that much scaled time.
        internal void RunCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (false == gameObject.destroyed && routines.Contains(routine) && routine.frame < Time.frameCount && Time.levelTime >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
        }

        void Step(Routine routine)
        {
            if (false == routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.levelTime + (wait == null ? 0 : wait.seconds);
            routine.frame = Time.frameCount;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Objects here have no parents, so the local position is the position. Rotations are about z.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Vector3 up { get { return new Vector3(-Sin(), Cos()); } }
        public Vector3 right { get { return new Vector3(Cos(), Sin()); } }

        float Sin()
        {
            return (float)Math.Sin(rotation.eulerAngles.z * Math.PI / 180);
        }

        float Cos()
        {
            return (float)Math.Cos(rotation.eulerAngles.z * Math.PI / 180);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
