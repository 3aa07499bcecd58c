// Stand-in for the engine's player loop (UnityEngine): the frame that runs Start, FixedUpdate,
// Update and coroutines, the scene's roots, Resources and instantiating. Not the engine: the host
// program builds the scene in code and calls Engine.RunFrame itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }
        public static IReadOnlyList<GameObject> SceneRoots => roots;

        /// <summary>Destroys the scene and forgets the registered resources, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) Object.Destroy(go);
            roots.Clear();
            resources.Clear();
            coroutines.Clear();
            Input.Clear();
            PlayerPrefs.Reload();
            Application.quitRequested = false;
            frameCount = 0;
        }

        /// <summary>What Resources.Load returns for the path; a game object becomes an asset, outside the scene.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.isAsset = true;
                go.transform.SetParent(null);
                roots.Remove(go);
            }
            resources[path] = asset;
        }

        internal static Object Load(string path, Type type)
        {
            if (resources.TryGetValue(path, out Object found)) return found;
            if (type == null)
                type = path.StartsWith("Prefab/") ? typeof(GameObject) : path.StartsWith("Sound/") ? typeof(AudioClip) : typeof(Texture2D);
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                RegisterResource(path, go);
                return go;
            }
            Object blank = type == typeof(AudioClip) ? new AudioClip() : (Object)new Texture2D(null);
            blank.name = path;
            resources[path] = blank;
            return blank;
        }

        /// <summary>
        /// Copies the object, its children and components; fields that point inside the copied tree
        /// point at the copy. Then each copied behaviour gets its Awake.
        /// </summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CopyTree(original, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            foreach (var (from, to) in pairs) Call(to, "Awake");
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            pairs.Add((original.transform, copy.transform));
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component to = copy.Attach(c.GetType());
                map[c] = to;
                pairs.Add((c, to));
            }
            foreach (Transform child in original.transform)
                CopyTree(child.gameObject, map, pairs).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>
        /// The engine's own types copy all their state; a game script copies its public and
        /// [SerializeField] fields. Values are copied, and references to engine objects remapped;
        /// other references keep the copy's own.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = f.GetValue(from);
                    if (value is Object o)
                        f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (value == null || value is string || value.GetType().IsValueType)
                        f.SetValue(to, value);
                }
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<GameObject>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                for (int i = go.transform.childCount - 1; i >= 0; i--) stack.Push(go.transform.GetChild(i).gameObject);
            }
        }

        public static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>A live component of the type in the scene, an active one first; else null.</summary>
        internal static Object FindObjectOfType(Type type)
        {
            Component inactive = null;
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                    {
                        if (go.activeInHierarchy) return c;
                        if (inactive == null) inactive = c;
                    }
            return inactive;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Component c, string message)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Invoke(m, c, null);
        }

        /// <summary>Sends a message with one argument to every script on the object that has it (OnPress, OnDrag).</summary>
        public static void SendMessage(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? FindMethod(c.GetType(), message) : null;
                if (m != null && m.GetParameters().Length == 1) Invoke(m, c, new[] { arg });
            }
        }

        static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>
        /// One frame: Start once for each new active behaviour, then FixedUpdate and Update of each
        /// active, enabled one, then the coroutines, then the released keys are cleared.
        /// </summary>
        public static void RunFrame()
        {
            Input.BeginFrame();
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b) behaviours.Add(b);
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && Runs(b)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in behaviours)
                if (b.started && Runs(b)) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!Step(co)) coroutines.Remove(co);
            Input.EndFrame();
            frameCount++;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            Coroutine co = new Coroutine { owner = owner, name = name };
            co.stack.Push(routine);
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            coroutines.RemoveAll(co => co.owner == (object)owner);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            coroutines.RemoveAll(co => co.owner == owner && co.name == name);
        }

        /// <summary>
        /// Runs to the next yield; false once finished. A WWW is waited for until done, an
        /// IEnumerator runs in place until it ends, anything else waits a frame.
        /// </summary>
        static bool Step(Coroutine co)
        {
            if (co.owner.destroyed) return false;
            if (co.waitingFor != null)
            {
                if (!co.waitingFor.isDone) return true;
                co.waitingFor = null;
            }
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                if (co.owner.destroyed) return false;
                if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
                if (top.Current is WWW www) co.waitingFor = www;
                return true;
            }
            return false;
        }
    }

    public static class Resources
    {
        /// <summary>What the host registered for the path, else a blank placeholder named by the path.</summary>
        public static Object Load(string path) => Engine.Load(path, null);
        public static Object Load(string path, Type systemTypeInstance) => Engine.Load(path, systemTypeInstance);
    }

    public static class Time
    {
        /// <summary>The host runs 50 frames a second.</summary>
        public static float deltaTime => 0.02f;
    }

    public sealed class WaitForEndOfFrame { }
}
