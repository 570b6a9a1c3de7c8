// Stand-in for the Unity engine: objects, components and the hierarchy, no rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects, components and the hierarchy without rendering; a destroyed object compares equal
    /// to null, and state changes go through Engine.Refresh for the lifecycle messages.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Casts its argument to GameObject, so passing a component throws, whereas Unity keeps the
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, whereas Unity gives a plain Transform to objects
            // outside a Canvas.
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
                Engine.Serialize(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                Engine.Send(component, methodName, value);
        }

        // Finds an object by name or by the end of its path, like "ExitPanel/Later".
        public static GameObject Find(string path)
        {
            // Also finds inactive objects, unlike Unity's GameObject.Find, which returns active
            // ones only.
            return Engine.objects.FirstOrDefault(o => Engine.Matches(o.transform, path.Split('/')));
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set { on = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null));
        }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;

        public Transform parent
        {
            get { return up; }
            set { up?.children.Remove(this); up = value; up?.children.Add(this); }
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetChildCount()
        {
            return children.Count;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta;
    }
}
