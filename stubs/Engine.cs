// Stand-in for the Unity engine, not the engine: the frame loop that the host drives, time, scene
// loads, saved preferences, resources and input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>host: runs the frames, builds the scenes and keeps what went wrong.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f, FixedStep = 1f / 50f;

        /// <summary>host: what each scene index builds.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>host: the exceptions printed so far.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        /// <summary>host: set by Application.Quit.</summary>
        public static bool quitting;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static AsyncOperation pending;
        internal static bool building;
        internal static int frameCount;
        internal static double now;
        private static double fixedTime;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>host: forgets every object and starts time again, as a new process would.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in roots.ToArray())
                gameObject.Kill();
            doomed.Clear();
            exceptions.Clear();
            pending = null;
            quitting = false;
            frameCount = 0;
            now = fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
        }

        /// <summary>host: destroys every root not kept and builds scene index.</summary>
        public static void Load(int index)
        {
            foreach (GameObject gameObject in roots.ToArray())
                if (!gameObject.kept)
                    gameObject.Kill();
            Application.loadedLevel = index;
            int before = roots.Count;
            building = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in roots.GetRange(before, roots.Count - before))
                if (gameObject.activeInHierarchy)
                    Notify(gameObject, true);
        }

        /// <summary>host: runs one frame of 1/60 s; the player's input, if any, is handled after the starts.</summary>
        public static void Frame(Action input = null)
        {
            frameCount++;
            // Each frame is exactly 1/60 s of game time, scaled by timeScale, unlike Unity, where
            // deltaTime follows the real time a frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            if (input != null)
                Guard(input);
            while (now - fixedTime >= FixedStep - 1e-6)
            {
                fixedTime += FixedStep;
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            foreach (MonoBehaviour behaviour in Behaviours())
                foreach (Coroutine coroutine in behaviour.routines.ToArray())
                    if (!coroutine.done && coroutine.frame < frameCount && now >= coroutine.wake - 1e-6 && Live(behaviour))
                        Step(coroutine);
            Each("LateUpdate");
            foreach (GameObject gameObject in doomed)
                gameObject.Kill();
            doomed.Clear();
            Input.Clear();
            if (pending != null && pending.allowSceneActivation)
            {
                int level = pending.level;
                pending = null;
                Load(level);
            }
        }

        /// <summary>host: the active objects of the scene, depth-first.</summary>
        public static IEnumerable<GameObject> Active()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject gameObject in Walk(root))
                    yield return gameObject;
        }

        private static IEnumerable<GameObject> Walk(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
                yield break;
            yield return gameObject;
            foreach (Transform child in gameObject.transform.children.ToArray())
                foreach (GameObject inner in Walk(child.gameObject))
                    yield return inner;
        }

        /// <summary>host: the depth of an object below its root.</summary>
        public static int Depth(GameObject gameObject)
        {
            int depth = 0;
            for (Transform parent = gameObject.transform.parentT; parent != null; parent = parent.parentT)
                depth++;
            return depth;
        }

        /// <summary>host: the two objects' colliders meet.</summary>
        public static void Touch(GameObject first, GameObject second)
        {
            Collider2D one = first.GetComponent<Collider2D>(), other = second.GetComponent<Collider2D>();
            if (one.isTrigger || other.isTrigger)
            {
                Send(first, "OnTriggerEnter2D", other);
                Send(second, "OnTriggerEnter2D", one);
            }
            else
            {
                Send(first, "OnCollisionEnter2D", new Collision2D { gameObject = second });
                Send(second, "OnCollisionEnter2D", new Collision2D { gameObject = first });
            }
        }

        /// <summary>host: calls METHOD, if it has one, on every script of the object; false when none has.</summary>
        public static bool Send(GameObject gameObject, string method, params object[] args)
        {
            bool found = false;
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                found |= Call(behaviour, method, args);
            return found;
        }

        /// <summary>host: runs a handler; an exception is printed and kept, as the engine does.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            exceptions.Add(e);
            string where = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
            Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static bool Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return false;
            Guard(() => info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : args));
            return true;
        }

        internal static void Step(Coroutine coroutine)
        {
            bool more = false;
            Guard(() => more = coroutine.routine.MoveNext());
            if (!more)
            {
                coroutine.Stop();
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.frame = frameCount;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including
            // WaitForEndOfFrame or a nested coroutine, resumes it on the next frame, unlike Unity,
            // which waits for the end of the frame or for the nested coroutine to finish.
            coroutine.wake = wait == null ? 0 : now + wait.seconds;
        }

        internal static void AddRoot(GameObject gameObject)
        {
            roots.Add(gameObject);
            gameObject.inScene = true;
        }

        internal static void Switch(GameObject gameObject, bool was)
        {
            if (!building && gameObject.activeInHierarchy != was)
                Notify(gameObject, !was);
        }

        private static void Notify(GameObject gameObject, bool on)
        {
            foreach (Component component in gameObject.components.ToArray())
                component.Switched(on);
            foreach (Transform child in gameObject.transform.children.ToArray())
                if (child.gameObject.active)
                    Notify(child.gameObject, on);
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject gameObject in Active())
                found.AddRange(gameObject.GetComponents<MonoBehaviour>());
            return found;
        }

        private static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && Live(behaviour))
                    Call(behaviour, method);
        }

        internal static T Copy<T>(T original, Action<GameObject> place) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object item in map.Values)
                if (item is Component component && !(item is Transform))
                    Remap(component, map);
            if (place != null)
                place(copy);
            AddRoot(copy);
            if (copy.activeInHierarchy && !building)
                Notify(copy, true);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component component in source.components)
                if (!(component is Transform))
                {
                    Component item = component.Copy(copy);
                    copy.components.Add(item);
                    map[component] = item;
                }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        // Fields of a copy that pointed at the original's own objects point at the copy's.
        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object item && map.TryGetValue(item, out Object mapped))
                        field.SetValue(component, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array fresh = (Array)array.Clone();
                        for (int i = 0; i < fresh.Length; i++)
                            if (fresh.GetValue(i) is Object element && map.TryGetValue(element, out Object inner))
                                fresh.SetValue(inner, i);
                        field.SetValue(component, fresh);
                    }
                }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            Engine.pending = new AsyncOperation { level = index };
        }

        /// <summary>The load waits, at the end of each frame, until allowSceneActivation is true.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Engine.pending = new AsyncOperation { level = index };
        }

        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public class AsyncOperation
    {
        internal int level;
        public bool allowSceneActivation = true;
    }

    /// <summary>Values are kept in a plain text file whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string path;

        /// <summary>host: keeps the values in this file (null: in memory only) and reads what it holds.</summary>
        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t');
                    values[parts[0]] = parts[1];
                }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string value) && value[0] == 'i' ? int.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out string value) && value[0] == 'f' ? float.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Put(key, "i " + value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Put(key, "f " + value.ToString(CultureInfo.InvariantCulture));
        }

        private static void Put(string key, string value)
        {
            values[key] = value;
            if (path == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/name.* beside the program, else null.</summary>
        public static Object Load(string name)
        {
            // Only text files in a Resources folder beside the program load, always as TextAsset,
            // unlike Unity, which loads any asset type from the project's Resources folders.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, name + ".*"))
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Escape is the only key defined, unlike Unity's full KeyCode set.
        /// </summary>
        Escape
    }

    /// <summary>Each input is set by the host for one frame.</summary>
    public static class Input
    {
        /// <summary>host: this frame's input.</summary>
        public static bool escape, mouseDown, mouseUp;
        public static Vector3 mousePosition;

        /// <summary>
        /// Any other key gives false here, as there is none; in Unity each key reports its own
        /// state.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }

        /// <summary>
        /// Only the left button (0) can be pressed here; in Unity buttons 1 and 2 report as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void Clear()
        {
            escape = mouseDown = mouseUp = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
