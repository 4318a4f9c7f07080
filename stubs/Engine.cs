// Stand-in for the Unity player loop: scenes, frames, messages, Invoke, coroutines, triggers; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour target; public string method; public float due, rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; }

        static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Dictionary<string, int> indices = new Dictionary<string, int>();
        static List<GameObject> scene = new List<GameObject>();
        static List<GameObject> building;
        static List<Invocation> invocations = new List<Invocation>();
        static List<Routine> nextFrame = new List<Routine>(), endOfFrame = new List<Routine>();
        static List<Object> doomed = new List<Object>();
        static List<Action> later = new List<Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingLevel = -1;

        /// <summary>What the last frame's OnGUI drew: labels, and buttons with their state.</summary>
        public static List<string> Gui = new List<string>();

        public static int LoadedLevel { get; private set; } = -1;

        public static IEnumerable<GameObject> Objects { get { return scene.Where(o => !o.destroyed); } }

        public static void AddScene(int index, string name, Action build)
        {
            builders[index] = build;
            indices[name] = index;
        }

        internal static int IndexOf(string name) { return indices.TryGetValue(name, out int index) ? index : -1; }

        internal static bool Has(int index) { return builders.ContainsKey(index); }

        /// <summary>Unloads the scene, builds the one at index, then wakes what it made.</summary>
        public static void Load(int index)
        {
            foreach (GameObject go in scene.ToList()) Kill(go);
            scene = new List<GameObject>();
            touching.Clear();
            building = new List<GameObject>();
            builders[index]();
            List<GameObject> made = building;
            building = null;
            scene.AddRange(made.Where(o => !o.destroyed));
            LoadedLevel = index;
            foreach (GameObject go in made) Wake(go);
        }

        /// <summary>The active object of that name in the scene, or null.</summary>
        public static GameObject Find(string name) { return Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        /// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go)) { building?.Remove(o); scene.Remove(o); }
            return go;
        }

        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = Input.held = true;
        }

        public static void Frame()
        {
            // Time, including realtimeSinceStartup, advances by a fixed step each frame
            // (1/targetFrameRate, else 1/30 s), unlike Unity, where real time follows the wall
            // clock.
            float step = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += step;

            List<Action> now = later;
            later = new List<Action>();
            foreach (Action a in now) Guard(a);

            // Triggers run before Start, so a new object can get OnTriggerEnter before its Start;
            // Unity calls Start first.
            Triggers();
            foreach (Behaviour b in Live().ToList())
            {
                if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (Behaviour b in Live().ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update", null);

            foreach (Invocation i in invocations.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (i.target.destroyed) continue;
                if (i.rate > 0) i.due += i.rate; else invocations.Remove(i);
                Call(i.target, i.method, null);
            }
            invocations.RemoveAll(i => i.target.destroyed);
            Resume(ref nextFrame);

            Gui.Clear();
            foreach (Behaviour b in Live().ToList())
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnGUI", null);
            Resume(ref endOfFrame);

            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
            Input.down = Input.held = false;
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        public static void Quit()
        {
            foreach (Behaviour b in Live().ToList()) Call(b, "OnApplicationQuit", null);
        }

        internal static void Later(Action action) { later.Add(action); }

        internal static void Register(GameObject go)
        {
            if (building != null) building.Add(go); else scene.Add(go);
        }

        /// <summary>Awake, once, for every component of the active objects in this tree.</summary>
        internal static void Wake(GameObject go)
        {
            if (building != null || !scene.Contains(go)) return;
            foreach (GameObject o in Tree(go))
                foreach (Component c in o.components.ToList())
                    if (!c.awoken && o.activeInHierarchy)
                    {
                        c.awoken = true;
                        Call(c, "Awake", null);
                    }
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            foreach (GameObject o in Tree(copy)) Register(o);
            Wake(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component k = c.Copy();
                k.awoken = k.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void Destroy(Object obj) { if (obj != null) doomed.Add(obj); }

        static void Remove(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(obj is GameObject go))
            {
                obj.destroyed = true;
                return;
            }
            foreach (GameObject o in Tree(go)) Kill(o);
            go.transform.parent = null;
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToList()) Call(c, "OnDestroy", null);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            scene.Remove(go);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject o in Tree(child.gameObject)) yield return o;
        }

        static IEnumerable<Behaviour> Live() { return scene.ToList().Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()); }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method)
        {
            MethodInfo m = Method(owner.GetType(), method);
            Guard(() => Step(new Routine { owner = owner, body = (IEnumerator)m.Invoke(owner, null) }));
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            (r.body.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(r);
        }

        static void Resume(ref List<Routine> list)
        {
            List<Routine> now = list;
            list = new List<Routine>();
            foreach (Routine r in now)
                if (!r.owner.destroyed && r.owner.gameObject.activeInHierarchy) Guard(() => Step(r));
        }

        /// <summary>
        /// Every overlapping pair of colliders fires, with no Rigidbody or isTrigger needed and no
        /// OnTriggerExit, unlike Unity.
        /// </summary>
        static void Triggers()
        {
            List<Collider> all = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Overlap(all[i], all[j]))
                    {
                        now.Add((all[i], all[j]));
                        if (!touching.Contains((all[i], all[j]))) entered.Add((all[i], all[j]));
                    }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a.gameObject.activeInHierarchy) Call(a.gameObject, "OnTriggerEnter", b);
                if (b.gameObject.activeInHierarchy) Call(b.gameObject, "OnTriggerEnter", a);
            }
        }

        /// <summary>Calls the method on every component of the object; true when one had it.</summary>
        internal static bool Call(GameObject go, string method, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToList()) received |= Call(c, method, arg);
            return received;
        }

        /// <summary>
        /// Boxes are compared as boxes aligned with the world axes, unlike Unity, where a rotated
        /// box collider turns with its object.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is SphereCollider) (a, b) = (b, a);
            Vector3 pa = a.transform.position, pb = b.transform.position, h = b.HalfSize;
            if (a is SphereCollider sa)
            {
                var closest = new Vector3(Mathf.Clamp(pa.x, pb.x - h.x, pb.x + h.x), Mathf.Clamp(pa.y, pb.y - h.y, pb.y + h.y), Mathf.Clamp(pa.z, pb.z - h.z, pb.z + h.z));
                float reach = sa.WorldRadius + (b is SphereCollider sb ? sb.WorldRadius : 0f);
                return (pa - closest).magnitude < reach;
            }
            Vector3 ha = a.HalfSize;
            return Math.Abs(pa.x - pb.x) < ha.x + h.x && Math.Abs(pa.y - pb.y) < ha.y + h.y && Math.Abs(pa.z - pb.z) < ha.z + h.z;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's method by name; an exception is logged and the frame goes on.</summary>
        internal static bool Call(Component c, string name, object arg)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }));
            return true;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
