// Stand-in for the Unity engine: objects, game objects, components and behaviours, as far as the game's
// scripts call them. Not Unity's code: a plain stand-in written from the scripts' calls, driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }

    public class Object
    {
        static int lastId;
        internal int id = nextId();
        internal static int nextId() { return ++lastId; }
        internal bool destroyed;
        string objectName;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        /// <summary>
        /// Destruction happens at once, in the middle of the caller's code, while Unity delays
        /// Destroy until after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject) ((GameObject)o).destroyTree();
            else if (o is Component) ((Component)o).destroyComponent();
        }

        // Nothing is ever unloaded here: a marker only.
        public static void DontDestroyOnLoad(Object o) { }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c)).ToArray<Object>();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.instantiate(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a script assigns a tag
        /// that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (activeInHierarchy) Engine.activate(c);
            return c;
        }

        internal List<GameObject> tree()
        {
            List<GameObject> all = new List<GameObject> { this };
            foreach (Transform child in transform.children.ToArray()) all.AddRange(child.gameObject.tree());
            return all;
        }

        public void SetActive(bool value)
        {
            if (value == active || destroyed) return;
            List<GameObject> before = tree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value)
            {
                foreach (GameObject g in tree())
                    if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Engine.activate(c);
            }
            else
            {
                foreach (GameObject g in before) Engine.deactivate(g);
            }
        }

        internal void destroyTree()
        {
            if (destroyed) return;
            List<GameObject> all = tree();
            foreach (GameObject g in all) if (g.activeInHierarchy) Engine.deactivate(g);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                Engine.objects.Remove(g);
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }

        // Calls that method on this object's behaviours: how a host delivers a button click or an
        // animation event.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                received |= value == null ? Engine.send(b, methodName) : Engine.send(b, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public Collider collider { get { return owner.collider; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        // A member-by-member copy for Instantiate, with the engine's own bookkeeping reset.
        internal virtual Component copyTo(GameObject newOwner)
        {
            Component c = (Component)MemberwiseClone();
            c.owner = newOwner;
            c.destroyed = false;
            return c;
        }

        internal void destroyComponent()
        {
            if (destroyed) return;
            MonoBehaviour b = this as MonoBehaviour;
            if (b != null && b.awakened && b.enabled && owner.activeInHierarchy) Engine.send(b, "OnDisable");
            Engine.coroutines.RemoveAll(co => co.owner == (object)this);
            owner.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awakened && !destroyed && owner.activeInHierarchy) Engine.send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        public Coroutine StartCoroutine(string methodName) { return Engine.startCoroutine(this, methodName, null); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, null, routine); }

        // Ends the coroutines started under that name on this behaviour; null or unknown does nothing.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines.Where(c => c.owner == this && c.name != null && c.name == methodName).ToList())
                Engine.finish(co);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
        }

        public static void print(object message) { Debug.Log(message); }

        internal override Component copyTo(GameObject newOwner)
        {
            MonoBehaviour b = (MonoBehaviour)base.copyTo(newOwner);
            b.awakened = b.started = false;
            return b;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame, endOfFrame = -1;
        internal float until;
        internal Coroutine waitFor;
    }
}
