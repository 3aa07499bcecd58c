// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// transforms and behaviours. Not the engine: scenes and prefabs are not written, so look-ups are
// lenient (see Transform.Find and GameObject.GetComponent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A destroyed object compares equal to null, as the game's null checks expect.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Detaches at once and stops the object's coroutines.</summary>
        public static void Destroy(Object obj)
        {
            // No OnDisable or OnDestroy is sent here; Unity sends those and finishes the
            // destruction only after the current frame's updates.
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable to the scripts below, and
        /// Awake on first activation.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        /// <summary>Adds the component and calls its Awake.</summary>
        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            // Awake runs even on an inactive object and no OnEnable follows; Unity holds Awake
            // back until the object becomes active.
            Engine.Call(c, "Awake");
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A component that is or derives from the type; where none is there and the type is the
        /// engine's or NGUI's, a blank one is added, as the unwritten scene would hold it.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // Unity returns null here and adds nothing.
            if (type.Assembly == typeof(Object).Assembly && !type.IsAbstract && type != typeof(Transform))
                return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : class
        {
            // Only the object's own flag is tested, so starting on an object whose parent is
            // inactive still collects it; Unity skips objects that are not active in the
            // hierarchy.
            if (!includeInactive && !go.activeSelf) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform)
                Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>An active object of the scene by name, or by a path from a root ("a/b").</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy && (go.name == name || Engine.PathOf(go) == name)) return go;
            return null;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
            c.destroyed = true;
            Engine.StopCoroutines(c);
        }

        internal void DestroyTree()
        {
            MarkDestroyed(this);
            transform.SetParent(null);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                Engine.StopCoroutines(c);
            }
            foreach (Transform child in go.transform)
                MarkDestroyed(child.gameObject);
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class => owner.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            // Local position, rotation and scale are kept, so the world pose moves with the new
            // parent; Unity's SetParent and parent setter keep the world pose by default.
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.isAsset && !gameObject.destroyed) Engine.roots.Add(gameObject);
        }

        /// <summary>The child of that name; where none has it a blank child is made, as the unwritten prefab would hold it.</summary>
        public Transform Find(string childName)
        {
            // A name with slashes is compared with one child's name, not walked as a path as in
            // Unity, which also returns null where this makes a child.
            foreach (Transform child in children)
                if (child.name == childName) return child;
            GameObject made = new GameObject(childName);
            made.transform.SetParent(this);
            return made.transform;
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 position => localToWorldMatrix.MultiplyPoint3x4(Vector3.zero);

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
                return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Vector3 s = localScale;
                Matrix4x4 inverse = Matrix4x4.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z))
                    * Matrix4x4.Rotate(Quaternion.Inverse(localRotation))
                    * Matrix4x4.Translate(Vector3.zero - localPosition);
                return parentTransform == null ? inverse : inverse * parentTransform.worldToLocalMatrix;
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Runs the routine at once up to its first yield, then from the frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Engine.FindMethod(GetType(), methodName);
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, args), methodName);
        }

        /// <summary>Stops this behaviour's routines that were started by this method name.</summary>
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string name;
        internal WWW waitingFor;
    }
}
