// Stand-in for the Unity player (the host's part): calls the [RuntimeInitializeOnLoadMethod] methods,
// runs frames in simulated game time, builds prefabs, and reads the commands of ../shared/DESIGN.md
// from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double at;
        }

        /// <summary>
        /// Each frame adds this fixed step to game time, however much real time it took, whereas
        /// Unity measures elapsed time.
        /// </summary>
        private const double frameTime = 0.02;
        private const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static List<Routine> routines = new List<Routine>();
        internal static bool quit;
        private static double time;

        public static void Main()
        {
            foreach (MethodInfo m in typeof(Player).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) Guard(() => m.Invoke(null, null));
            }
            Frame();
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                Guard(() => Execute(line.Trim()));
                Frame();
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Calls the most derived method of that name, public or not, as the engine calls Awake and Start.
        /// </summary>
        internal static void Call(object target, string method)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, anyInstance, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    Guard(() => m.Invoke(target, null));
                    return;
                }
            }
        }

        internal static void Start(Routine routine)
        {
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            bool more = false;
            Guard(() => more = routine.body.MoveNext());
            // Any yielded value other than WaitForSeconds, such as a nested coroutine, waits one
            // frame only, unlike Unity, which waits for it to finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.at = time + (wait == null ? 0 : wait.seconds);
            if (!more) routines.Remove(routine);
        }

        /// <summary>
        /// Only Start and due coroutines run, and Update, LateUpdate and the other per-frame
        /// messages never do, unlike Unity.
        /// </summary>
        private static void Frame()
        {
            time += frameTime;
            List<Routine> due = routines.ToList();
            foreach (MonoBehaviour b in Component.all.OfType<MonoBehaviour>().Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy && GameObject.scene.Contains(b.gameObject)).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Routine r in due)
            {
                if (routines.Contains(r) && r.at <= time + 1e-6) Step(r);
            }
        }

        /// <summary>
        /// Builds a prefab node and its children, binds the components' fields, then wakes them.
        /// </summary>
        internal static GameObject Build(JsonData node, Transform parent)
        {
            GameObject g = new GameObject((string)node["name"]);
            g.transform.SetParent(parent);
            if (node.ContainsKey("comp"))
            {
                foreach (JsonData c in node["comp"])
                {
                    string type = ((string)c).TrimStart('-');
                    Component added = g.Add(typeof(Player).Assembly.GetTypes().First(t => t.Name == type));
                    if (((string)c).StartsWith("-")) ((Behaviour)added).enabled = false;
                }
            }
            if (node.ContainsKey("kids"))
            {
                foreach (JsonData kid in node["kids"]) Build(kid, g.transform);
            }
            if (node.ContainsKey("inactive")) g.SetActive(false);
            if (parent == null)
            {
                List<Component> made = g.transform.GetComponentsInChildren<Component>(true).ToList();
                made.ForEach(Bind);
                // Awake reaches components on inactive objects too, which Unity would wake only
                // once they are activated.
                made.ForEach(c => Call(c, "Awake"));
            }
            return g;
        }

        /// <summary>
        /// A component's field binds to its child of the same name; an array field to that child's children.
        /// </summary>
        private static void Bind(Component c)
        {
            // Only public fields bind, whereas Unity also fills private fields marked
            // SerializeField.
            foreach (FieldInfo f in c.GetType().GetFields())
            {
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                Transform child = c.transform.Find(f.Name);
                if (child == null || !(element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element))) continue;
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(c, Ref(child, element));
                    continue;
                }
                Array values = Array.CreateInstance(element, child.children.Count);
                for (int i = 0; i < values.Length; i++) values.SetValue(Ref(child.children[i], element), i);
                f.SetValue(c, values);
            }
        }

        private static object Ref(Transform t, Type type)
        {
            return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.components.Find(type.IsInstanceOfType);
        }

        private static void Execute(string line)
        {
            string[] words = line.Split(' ', 3);
            switch (words[0])
            {
                case "":
                    break;
                case "click":
                    // The listeners run even when the button is inactive, which a click in Unity
                    // could not reach.
                    Find(words[1]).GetComponent<Button>().onClick.Invoke();
                    break;
                case "type":
                    Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "wait":
                    double end = time + double.Parse(words[1], CultureInfo.InvariantCulture);
                    while (!quit && time < end - 1e-6) Frame();
                    break;
                case "show":
                    foreach (GameObject root in GameObject.scene.Where(g => g.transform.parent == null).ToList()) Show(root.transform, "");
                    break;
                default:
                    string[] call = words[0].Split('.');
                    Component target = Component.all.FindLast(c => c.GetType().Name == call[0]);
                    int number;
                    object[] args = words.Length < 2 ? null : new object[] { int.TryParse(words[1], out number) ? (object)number : words[1] };
                    IEnumerator routine = target.GetType().GetMethod(call[1]).Invoke(target, args) as IEnumerator;
                    if (routine != null) ((MonoBehaviour)target).StartCoroutine(routine);
                    break;
            }
        }

        private static GameObject Find(string path)
        {
            string[] parts = path.Split('/', 2);
            Transform root = GameObject.scene.FindLast(g => g.transform.parent == null && g.name == parts[0]).transform;
            return (parts.Length > 1 ? root.Find(parts[1]) : root).gameObject;
        }

        private static void Show(Transform t, string indent)
        {
            if (!t.gameObject.activeSelf) return;
            string line = indent + t.gameObject.name;
            foreach (Component c in t.gameObject.components.Where(c => !(c is Transform)))
            {
                line += " " + c.GetType().Name;
                if (c is Behaviour && !((Behaviour)c).enabled) line += "(off)";
                if (c == Selectable.selected) line += "(selected)";
                if (c is Text) line += " \"" + ((Text)c).text + "\"";
                if (c is InputField) line += " \"" + ((InputField)c).text + "\"";
                if (c is RawImage && ((RawImage)c).texture != null) line += "[" + ((RawImage)c).texture.data.Length + " bytes]";
            }
            Console.WriteLine(line);
            foreach (Transform child in t) Show(child, indent + "  ");
        }
    }
}
