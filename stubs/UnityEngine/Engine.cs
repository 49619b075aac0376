// Stand-in for the Unity engine: the host's side, which is not Unity's API. A host (the example, the tests)
// builds objects and calls Engine.Step to run frames: messages, invokes, coroutines, agents, contacts and
// the GUI pass, in the engine's order. Not Unity's code: a plain stand-in written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct GUIDraw
    {
        public Rect position;
        public Texture image;
    }

    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;
        static bool inEndOfFrame;
        static float unscaled;

        // Input fed by the host. A button press and a key release count for the frame that follows.
        public static Vector3 mousePosition;
        internal static HashSet<int> mouseHeld = new HashSet<int>(), mouseDown = new HashSet<int>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static void PressMouse(int button) { mouseHeld.Add(button); mouseDown.Add(button); }
        public static void ReleaseMouse(int button) { mouseHeld.Remove(button); }
        public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        // What OnGUI drew in the last frame, and whether Application.Quit was asked.
        public static List<GUIDraw> guiDraws = new List<GUIDraw>();
        public static bool quitRequested;

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Object.Destroy(g);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            guiDraws.Clear();
            frame = 0;
            unscaled = 0;
            Time.timeScale = 1f;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            mousePosition = Vector3.zero;
            mouseHeld.Clear();
            mouseDown.Clear();
            keysUp.Clear();
            axes.Clear();
            Input.multiTouchEnabled = false;
            PlayerPrefs.DeleteAll();
            Social.Active = new NobodySignedIn();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = null;
            quitRequested = false;
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
        }

        public static void Run(float seconds)
        {
            float end = unscaled + seconds;
            while (unscaled < end - 1e-5f) Step();
        }

        public static void Step(float seconds = 1f / 30f)
        {
            frame++;
            unscaled += seconds;
            Time.realtimeSinceStartup = unscaled;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in behaviours()) if (live(b) && !b.started) { b.started = true; send(b, "Start"); }
            foreach (MonoBehaviour b in behaviours()) if (live(b) && b.started) send(b, "Update");

            foreach (Invocation call in invokes.OrderBy(i => i.due).ToList())
            {
                if (Time.time < call.due) continue;
                invokes.Remove(call);
                if (!call.owner.destroyed) send(call.owner, call.method);
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.endOfFrame >= 0) continue;
                if (co.waitFor != null ? !co.waitFor.done : frame < co.resumeFrame || Time.time < co.until) continue;
                advance(co);
            }

            foreach (GameObject g in objects.Where(o => o.activeInHierarchy).ToArray())
                foreach (NavMeshAgent agent in g.components.OfType<NavMeshAgent>())
                    if (agent.enabled) agent.move(Time.deltaTime);

            foreach (MonoBehaviour b in behaviours()) if (live(b) && b.started) send(b, "LateUpdate");

            // Trigger messages go out here, after LateUpdate; Unity sends OnTriggerEnter during
            // its physics step, which runs before Update.
            contacts();

            guiDraws.Clear();
            // OnGUI runs once per frame here; Unity calls it several times a frame, once for each
            // GUI event such as layout, repaint and input.
            foreach (MonoBehaviour b in behaviours()) if (live(b) && b.started) send(b, "OnGUI");

            inEndOfFrame = true;
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.endOfFrame >= 0 && co.endOfFrame <= frame) advance(co);
            inEndOfFrame = false;

            mouseDown.Clear();
            keysUp.Clear();
            axes.Clear();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours()) send(b, "OnApplicationPause", paused);
        }

        static List<MonoBehaviour> behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void activate(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !b.gameObject.activeInHierarchy) return;
            if (!b.awakened) { b.awakened = true; send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) send(b, "OnEnable");
        }

        internal static void deactivate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (b.awakened && b.enabled) send(b, "OnDisable");
            foreach (Coroutine co in coroutines.Where(c => c.owner.gameObject == (object)g).ToList()) finish(co);
        }

        // Messages are found by name whatever their access, base classes included.
        static MethodInfo find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition);
            methods[key] = m;
            return m;
        }

        // Calls a message; an exception is written to the log and the frame goes on, as the engine does.
        internal static bool send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = find(b.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i < args.Length ? args[i] : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            try
            {
                m.Invoke(b, values);
            }
            catch (TargetInvocationException e)
            {
                logException(b.GetType().Name + "." + name, e.InnerException);
            }
            return true;
        }

        static void logException(string where, Exception e)
        {
            // The exception is written as a plain log message; Unity reports an exception from a
            // script as an error in its console.
            Debug.Log("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            if (routine == null)
            {
                MethodInfo m = find(owner.GetType(), name);
                if (m == null) { Debug.Log("Coroutine '" + name + "' couldn't be started!"); return null; }
                routine = (IEnumerator)m.Invoke(owner, new object[m.GetParameters().Length]);
            }
            Coroutine co = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(co);
            advance(co);
            return co;
        }

        static void advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                logException(co.owner.GetType().Name + " coroutine " + co.name, e);
                more = false;
            }
            if (co.done) return;
            if (!more) { finish(co); return; }
            object yielded = co.routine.Current;
            co.resumeFrame = frame + 1;
            co.until = 0f;
            co.endOfFrame = -1;
            co.waitFor = null;
            if (yielded is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)yielded).seconds;
            else if (yielded is WaitForEndOfFrame) co.endOfFrame = inEndOfFrame ? frame + 1 : frame;
            else if (yielded is Coroutine) co.waitFor = (Coroutine)yielded;
            else if (yielded is IEnumerator) co.waitFor = startCoroutine(co.owner, null, (IEnumerator)yielded);
        }

        // Ends a coroutine; one that waits for it goes on at once.
        internal static void finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            if (inEndOfFrame) return;
            foreach (Coroutine waiter in coroutines.Where(c => c.waitFor == co).ToList())
                if (!waiter.done && waiter.owner.gameObject.activeInHierarchy) advance(waiter);
        }

        // Pairs of enabled colliders on active objects, at least one a trigger, whose world boxes begin to
        // overlap this frame: OnTriggerEnter(other) goes to both objects' behaviours.
        static void contacts()
        {
            List<Collider> colliders = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                Vector3 aMin, aMax;
                a.bounds(out aMin, out aMax);
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    // Pairs need no Rigidbody here; Unity sends trigger messages only when at
                    // least one of the two objects has a Rigidbody.
                    if (a.gameObject == b.gameObject || !a.isTrigger && !b.isTrigger) continue;
                    Vector3 bMin, bMax;
                    b.bounds(out bMin, out bMax);
                    // Overlap is judged on axis-aligned world boxes, whatever the collider's
                    // shape; Unity tests the actual shapes.
                    if (aMin.x > bMax.x || bMin.x > aMax.x || aMin.y > bMax.y || bMin.y > aMax.y || aMin.z > bMax.z || bMin.z > aMax.z) continue;
                    long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(new[] { a, b });
                }
            }
            touching = now;
            foreach (Collider[] pair in entered)
            {
                // Only OnTriggerEnter is sent. Unity also sends OnTriggerStay while a pair keeps
                // touching, and OnTriggerExit when the pair parts.
                sendAll(pair[0], pair[1]);
                sendAll(pair[1], pair[0]);
            }
        }

        static void sendAll(Collider to, Collider other)
        {
            if (to.destroyed || other.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) send(b, "OnTriggerEnter", other);
        }

        // Copies the whole hierarchy, points every field that referred into the original at the copy, then
        // wakes what is active.
        internal static Object instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // The copy keeps the original's name here; Unity's Instantiate adds "(Clone)" to the
            // name of the root copy.
            GameObject copy = copyTree(source, null, map);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (Object o in map.Values.ToList()) if (o is MonoBehaviour) remap((Component)o, map);
            foreach (GameObject g in copy.tree())
                if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) activate(c);
            return map[original];
        }

        static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, hideFlags = source.hideFlags };
            g.active = source.active;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(g.transform);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copied = c.copyTo(g);
                copied.id = Object.nextId();
                g.components.Add(copied);
                map[c] = copied;
            }
            foreach (Transform child in source.transform.children) copyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object target;
                    if (value is Object && map.TryGetValue((Object)value, out target)) f.SetValue(c, target);
                    else if (value is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) is Object && map.TryGetValue((Object)array.GetValue(i), out target)) array.SetValue(target, i);
                        f.SetValue(c, array);
                    }
                }
        }
    }
}
