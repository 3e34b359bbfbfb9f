// Stand-in for the Unity engine, not the engine: objects, components, transforms and behaviours,
// as much as the game's scripts call, run frame by frame by Engine. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Dead { get { return false; } }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead;
            bool bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Copy(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Copy(original, gameObject =>
            {
                gameObject.transform.position = position;
                gameObject.transform.rotation = rotation;
            });
        }

        /// <summary>Destroys a GameObject at the end of the frame; null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued in this stub; a component or any other object passed in
            // is ignored, whereas Unity's Destroy also removes a single component or destroys an
            // asset.
            if (obj is GameObject gameObject && obj != null)
                Engine.doomed.Add(gameObject);
        }

        public static void DestroyImmediate(Object obj)
        {
            // Arguments that are not GameObjects are ignored, as in Destroy here, unlike Unity,
            // which destroys a component passed to it.
            if (obj is GameObject gameObject && obj != null)
                gameObject.Kill();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
            gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene, destroyed, kept;

        /// <summary>host: a new root object in the loaded scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                Engine.AddRoot(this);
        }

        internal override bool Dead { get { return destroyed; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parentT;
                return active && !destroyed && (parent == null ? inScene : parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            Engine.Switch(this, was);
        }

        /// <summary>host: keeps this root out of the scene, so that only its copies run.</summary>
        public void MakePrefab()
        {
            Engine.roots.Remove(this);
            inScene = false;
        }

        /// <summary>host: adds a component; outside a scene build it wakes at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (!Engine.building && activeInHierarchy)
                component.Switched(true);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (component is T item)
                    found.Add(item);
            return found.ToArray();
        }

        /// <summary>Itself first, then its active children depth-first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children)
                if (child.gameObject.active)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null, and so does a tag that was never defined,
            // unlike Unity, which throws for an undefined tag.
            foreach (GameObject gameObject in Engine.Active())
                if (gameObject.tag == tag)
                    return gameObject;
            return null;
        }

        internal void Kill()
        {
            if (destroyed)
                return;
            Transform parent = transform.parentT;
            if (parent != null)
                parent.children.Remove(transform);
            else
                Engine.roots.Remove(this);
            MarkDestroyed();
        }

        private void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component component in components)
                if (component is MonoBehaviour behaviour)
                    behaviour.StopAllCoroutines();
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool Dead { get { return gameObject.destroyed; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type)
        {
            foreach (Component component in gameObject.components)
                if (type.IsInstanceOfType(component))
                    return component;
            return null;
        }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        /// <summary>Called when the object becomes active or inactive in the hierarchy.</summary>
        internal virtual void Switched(bool on) { }

        internal virtual Component Copy(GameObject to)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = to;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Vector3 worldPosition;
        private Vector3 scale = new Vector3(1, 1, 1);
        /// <summary>
        /// Turning a parent here neither turns nor moves its children, unlike Unity, where children
        /// follow the parent's rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>World position; moving a transform moves its children with it.</summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set { Shift(value - worldPosition); }
        }

        private void Shift(Vector3 delta)
        {
            worldPosition = worldPosition + delta;
            foreach (Transform child in children)
                child.Shift(delta);
        }

        /// <summary>Changing it mirrors and stretches the children about this position by the ratio of new to old scale.</summary>
        public Vector3 localScale
        {
            get { return scale; }
            set
            {
                Vector2 ratio = new Vector2(scale.x == 0 ? 1 : value.x / scale.x, scale.y == 0 ? 1 : value.y / scale.y);
                scale = value;
                foreach (Transform child in children)
                    child.Stretch(worldPosition, ratio);
            }
        }

        private void Stretch(Vector3 about, Vector2 ratio)
        {
            worldPosition = new Vector3(about.x + (worldPosition.x - about.x) * ratio.x, about.y + (worldPosition.y - about.y) * ratio.y, worldPosition.z);
            foreach (Transform child in children)
                child.Stretch(about, ratio);
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                if (parentT != null)
                    parentT.children.Remove(this);
                else
                    Engine.roots.Remove(gameObject);
                parentT = value;
                gameObject.inScene = false;
                if (value != null)
                    value.children.Add(this);
                else
                    Engine.AddRoot(gameObject);
                Engine.Switch(gameObject, was);
            }
        }

        /// <summary>Only turns about z happen; z stays in 0..360.</summary>
        public void Rotate(Vector3 eulers)
        {
            float z = (rotation.eulerAngles.z + eulers.z) % 360f;
            rotation = new Quaternion(z < 0 ? z + 360f : z);
        }

        public Transform GetChild(int index) { return children[index]; }

        public int childCount { get { return children.Count; } }

        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name)
                    return child;
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal List<Coroutine> routines = new List<Coroutine>();
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield at once, then each frame as it asks.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Engine.Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + name + "' is inactive"));
                return null;
            }
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            routines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in routines.ToArray())
                if (coroutine.routine == routine)
                    coroutine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in routines.ToArray())
                coroutine.Stop();
        }

        internal override void Switched(bool on)
        {
            if (!on)
            {
                StopAllCoroutines();
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            Engine.Call(this, "OnEnable");
        }

        internal override Component Copy(GameObject to)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy(to);
            copy.routines = new List<Coroutine>();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int frame;
        internal double wake;
        internal bool done;

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped and AddComponent reads no attributes, so nothing is added for it
        /// here, while Unity adds the required component along with the one that asks for it.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only so that the namespace exists; nothing in it is called.</summary>
    public static class SceneManager { }
}
