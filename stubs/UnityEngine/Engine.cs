/* Stand-in for Unity's engine, not the engine itself: the world of objects, the frame loop, time,
 * input, scenes and the host calls that do the engine's part (Engine). */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroy_queue = new List<Object>();
        internal static List<KeyValuePair<Object, float>> timed_destroys = new List<KeyValuePair<Object, float>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string active_scene = "";
        internal static string pending_scene;
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> pressed = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>();
        internal static string[] joysticks = new string[0];
        internal static bool quit;
        private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        internal static string path(GameObject g)
        {
            Transform parent = g.transform.parent;
            return parent == null ? g.name : path(parent.gameObject) + "/" + g.name;
        }

        /* A message is found by name on the most derived class first, whatever its access. */
        private static MethodInfo message(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!messages.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        ParameterInfo[] parameters = m.GetParameters();
                        if (m.Name == name && (parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType == typeof(Collision2D))))
                        {
                            found = m;
                            break;
                        }
                    }
                }
                messages[key] = found;
            }
            return found;
        }

        /* Exceptions are printed and the frame goes on, as in the engine. */
        internal static void send(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo m = message(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                // Return values are dropped here, so a Start written as IEnumerator never runs its
                // body, whereas Unity would run it as a coroutine.
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + name + ")");
            }
        }

        private static bool runs(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            return b != null && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void sendAll(string name)
        {
            foreach (Component c in components.ToArray())
            {
                if (runs(c) && ((MonoBehaviour)c).started)
                {
                    send((MonoBehaviour)c, name);
                }
            }
        }

        /* Start runs once, before the first Update; objects made by a Start start too. */
        internal static void startAll()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in components.ToArray())
                {
                    if (runs(c) && !((MonoBehaviour)c).started)
                    {
                        ((MonoBehaviour)c).started = true;
                        any = true;
                        send((MonoBehaviour)c, "Start");
                    }
                }
            }
        }

        internal static void stepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                    continue;
                }
                // A deactivated object's coroutines wait here and resume when it is active again;
                // Unity stops them when the GameObject is deactivated.
                if (!coroutine.owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                coroutine.wait -= Time.deltaTime;
                if (coroutine.wait <= 0.0f && !coroutine.step())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        internal static void destroyNow(Object obj)
        {
            if (Object.isNull(obj))
            {
                return;
            }
            GameObject g = obj as GameObject;
            if (g != null)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    destroyNow(child.gameObject);
                }
                foreach (Component c in g.components.ToArray())
                {
                    destroyNow(c);
                }
                g.transform.SetParent(null, false);
                objects.Remove(g);
                kept.Remove(g);
            }
            Component component = obj as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                components.Remove(component);
            }
            obj.destroyed = true;
        }

        internal static void endFrame()
        {
            foreach (KeyValuePair<Object, float> timed in timed_destroys.ToArray())
            {
                timed_destroys.Remove(timed);
                if (timed.Value - Time.deltaTime <= 0.0f)
                {
                    destroy_queue.Add(timed.Key);
                }
                else
                {
                    timed_destroys.Add(new KeyValuePair<Object, float>(timed.Key, timed.Value - Time.deltaTime));
                }
            }
            foreach (Object obj in destroy_queue.ToArray())
            {
                destroyNow(obj);
            }
            destroy_queue.Clear();
            if (pending_scene != null)
            {
                load(pending_scene);
            }
        }

        /* Destroys what is not kept, builds the named scene and tells every behaviour. */
        internal static void load(string name)
        {
            pending_scene = null;
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parent == null && !kept.Contains(g))
                {
                    destroyNow(g);
                }
            }
            active_scene = name;
            scenes[name]();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    // No argument is passed, and message only finds methods with no parameters or
                    // one Collision2D, so an OnLevelWasLoaded(int level) as Unity declares it is
                    // never called here.
                    send(b, "OnLevelWasLoaded");
                }
            }
        }

        /* Clones a hierarchy; references into it point at the clones, others stay. */
        internal static GameObject clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copied = new List<Component>();
            GameObject copy = cloneTree(original, null, map, copied);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            foreach (Component c in copied)
            {
                copyFields(c, (Component)map[c], map);
            }
            return copy;
        }

        private static GameObject cloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> copied)
        {
            GameObject copy = new GameObject(original.name);
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                map[c] = copy.attach((Component)Activator.CreateInstance(c.GetType(), true));
                copied.Add(c);
            }
            foreach (Transform child in original.transform.children)
            {
                cloneTree(child.gameObject, copy.transform, map, copied);
            }
            return copy;
        }

        /* The engine's own parts copy their whole state, the game's scripts their public fields. */
        private static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                bool engine_part = t.Assembly == typeof(World).Assembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of the game's scripts are not copied even with
                    // SerializeField, which Unity copies; a field holding a plain serializable
                    // class ends up shared by reference, where Unity would give the clone its own
                    // copy.
                    if ((field.IsPublic || engine_part) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
                    {
                        field.SetValue(to, remap(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (o != null && map.TryGetValue(o, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list)
                {
                    copy.Add(remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    /// <summary>
    /// The host's calls: what the engine itself would do (frames, scene builders, input devices,
    /// physics contacts). Not part of Unity's surface.
    /// </summary>
    public static class Engine
    {
        /// <summary>Start, FixedUpdate, Update, coroutines, LateUpdate, then the frame's destroys and scene load.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            World.down = World.pressed;
            World.pressed = new HashSet<string>();
            World.startAll();
            // FixedUpdate runs exactly once a frame and fixedDeltaTime is never read, whereas
            // Unity runs it in fixedDeltaTime steps, zero or more times a frame.
            World.sendAll("FixedUpdate");
            World.sendAll("Update");
            World.stepCoroutines();
            World.sendAll("LateUpdate");
            World.endFrame();
            World.down = new HashSet<string>();
        }

        public static void AddScene(string name, Action build)
        {
            World.scenes[name] = build;
        }

        public static void Load(string name)
        {
            World.load(name);
        }

        public static void HoldAxis(string name, float value)
        {
            World.axes[name] = value;
        }

        /// <summary>The button is down during the next frame only.</summary>
        public static void Press(string button)
        {
            World.pressed.Add(button);
        }

        public static void SetJoysticks(params string[] names)
        {
            World.joysticks = names;
        }

        /// <summary>
        /// A contact between two active objects, as in the physics step, which follows the Start of
        /// what was enabled since the last frame: each one's behaviours, enabled or not, hear of the
        /// other's collider.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, Vector2 point)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy)
            {
                return;
            }
            World.startAll();
            collide(a, b, point);
            collide(b, a, point);
        }

        private static void collide(GameObject target, GameObject other, Vector2 point)
        {
            Collision2D collision = new Collision2D(other.GetComponent<Collider2D>(), point);
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
            {
                World.send(b, "OnCollisionEnter2D", collision);
            }
        }

        public static bool HasQuit
        {
            get { return World.quit; }
        }

        public static string PathOf(GameObject g)
        {
            return World.path(g);
        }

        /// <summary>Empties the world: no objects, scenes, input or time scale left over.</summary>
        public static void Clear()
        {
            foreach (GameObject g in World.objects.ToArray())
            {
                World.destroyNow(g);
            }
            World.destroy_queue.Clear();
            World.timed_destroys.Clear();
            World.coroutines.Clear();
            World.scenes.Clear();
            World.active_scene = "";
            World.pending_scene = null;
            World.axes.Clear();
            World.pressed.Clear();
            World.joysticks = new string[0];
            World.quit = false;
            Time.timeScale = 1.0f;
        }
    }

    public static class Time
    {
        /* The frame's length times the time scale, in FixedUpdate too. */
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1.0f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        public static float GetAxis(string name)
        {
            float value;
            // An axis never held reads 0 here; Unity throws an ArgumentException for an axis not
            // set up in its input settings.
            return World.axes.TryGetValue(name, out value) ? value : 0.0f;
        }

        public static bool GetButtonDown(string name)
        {
            return World.down.Contains(name);
        }

        public static string[] GetJoystickNames()
        {
            return World.joysticks;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            World.quit = true;
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float value
        {
            // NextDouble never returns 1, whereas Unity's Random.value may.
            get { return (float)generator.NextDouble(); }
        }

        /* The upper bound is excluded. */
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /* The scene is built at the end of the frame by the builder that the host registered. */
        public static void LoadScene(string name)
        {
            World.pending_scene = name;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = World.active_scene };
        }
    }
}
