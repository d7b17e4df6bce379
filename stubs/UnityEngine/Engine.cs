// Stand-in for the Unity engine: the objects, components and calls that the project's scripts use.
// The player in Player.cs does the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    /// <summary>
    /// There is no equality overload here, so a destroyed object never equals null, unlike Unity,
    /// where it does.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// The copy is rebuilt from the prefab's data and keeps the node's name, whereas Unity
        /// clones the original and adds "(Clone)" to the name.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Player.Build(original.source, null);
        }

        /// <summary>
        /// Removal happens at once and only a GameObject is handled, whereas Unity destroys after
        /// the frame and also accepts a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject g = obj as GameObject;
            g.SetActive(false);
            g.transform.SetParent(null);
            foreach (Transform t in g.transform.GetComponentsInChildren<Transform>(true)) GameObject.scene.Remove(t.gameObject);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal JsonData source;
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            if (inScene) scene.Add(this);
        }

        internal Component Add(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Component.all.Add(c);
            return c;
        }

        /// <summary>
        /// Awake runs even on an inactive object and OnEnable never runs, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Add(typeof(T));
            Player.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Turning an object off stops the coroutines of every behaviour under it.
        /// </summary>
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called, unlike Unity.
            active = value;
            if (!value) Player.routines.RemoveAll(r => r.owner.transform.IsChildOf(transform));
        }
    }

    public class Component : Object
    {
        internal static List<Component> all = new List<Component>();
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        internal IEnumerable<T> GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeSelf) return Enumerable.Empty<T>();
            return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive)));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform value)
        {
            if (parent != null) parent.children.Remove(this);
            parent = value;
            if (value != null) value.children.Add(this);
        }

        public bool IsChildOf(Transform other)
        {
            return this == other || (parent != null && parent.IsChildOf(other));
        }

        /// <summary>
        /// Finds a descendant by a path of child names separated by '/'.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string n in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == n);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Start(new Player.Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            Player.Start(new Player.Routine { owner = this, body = (IEnumerator)GetType().GetMethod(methodName).Invoke(this, null), method = methodName });
        }

        public void StopCoroutine(string methodName)
        {
            Player.routines.RemoveAll(r => r.owner == this && r.method == methodName);
        }

        /// <summary>
        /// Nothing here schedules Invoke calls, so there is nothing to cancel.
        /// </summary>
        public void CancelInvoke() { }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Texture2D : Object
    {
        internal byte[] data;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Player.quit = true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads a prefab shipped as the embedded JSON resource of that path; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Stream s = typeof(Resources).Assembly.GetManifestResourceStream(path);
            if (s == null) return null;
            GameObject prefab = new GameObject(path, false);
            prefab.source = JsonMapper.ToObject(new StreamReader(s).ReadToEnd());
            return prefab as T;
        }
    }
}
