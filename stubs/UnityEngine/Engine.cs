// Stand-in for the Unity engine's player loop (life cycle, Invoke, coroutines, deferred Destroy,
// Instantiate, scene loading, 2D triggers) so that the game's scripts run outside Unity.
// A host drives it: Engine.BuildList / Engine.Builders, Engine.Boot, Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        public static readonly List<string> BuildList = new List<string>();
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static double time;
        internal static Scene activeScene;
        static string pendingLoad;
        static bool loading;
        static readonly List<(MonoBehaviour target, string method, double due, long order)> invokes = new();
        static readonly List<(GameObject target, double due)> timedDestroys = new();
        static readonly List<GameObject> pendingDestroys = new();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(long, long), (Collider2D a, Collider2D b)> touching = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static long invokeOrder;

        /// <summary>Forgets every object and all time, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) go.destroyed = true;
            objects.Clear(); components.Clear(); invokes.Clear(); timedDestroys.Clear();
            pendingDestroys.Clear(); coroutines.Clear(); touching.Clear();
            time = 0; Time.frameCount = 0; Time.timeScale = 1f; AudioListener.volume = 1f;
            pendingLoad = null; QuitRequested = false; Input.Reset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
        }

        /// <summary>Loads the named scene at once, as the player does with the first scene.</summary>
        public static void Boot(string sceneName)
        {
            Load(sceneName);
            Flush();
        }

        public static void Step()
        {
            Time.frameCount++;
            // Every frame lasts a fixed 0.02 s of scaled time, where Unity's deltaTime follows the
            // real frame rate.
            Time.deltaTime = FrameSeconds * Time.timeScale;
            time += Time.deltaTime;
            Input.BeginFrame();
            // As in Unity's player loop, scripts not started yet start before the physics step.
            foreach (var mb in Behaviours().ToList())
                if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start", null); }
            PhysicsStep();
            // Only Start and Update run here; FixedUpdate and LateUpdate are never called, unlike
            // Unity.
            foreach (var mb in Behaviours().ToList())
                if (mb.started && Runs(mb)) Call(mb, "Update", null);
            foreach (var inv in invokes.Where(i => Due(i.due)).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
            {
                invokes.Remove(inv);
                if (inv.target != null && !Call(inv.target, inv.method, null))
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            foreach (var d in timedDestroys.Where(d => Due(d.due)).ToList()) { timedDestroys.Remove(d); pendingDestroys.Add(d.target); }
            foreach (var c in coroutines.ToList())
                if (!c.done && c.owner != null && Ready(c)) Resume(c);
            coroutines.RemoveAll(c => c.done || c.owner == null);
            Flush();
            if (pendingLoad != null) { string name = pendingLoad; pendingLoad = null; Load(name); Flush(); }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        static bool Due(double due) => time >= due - 1e-6;
        static IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>();
        static bool Runs(MonoBehaviour mb) => mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        // ---- scenes ----
        internal static void RequestLoad(string name) => pendingLoad = name;

        static void Load(string name)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            activeScene = new Scene(name);
            var first = components.Count;
            loading = true;
            try
            {
                if (Builders.TryGetValue(name, out var build)) build();
                else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build list.");
            }
            finally { loading = false; }
            foreach (var c in components.Skip(first).ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        // ---- life cycle ----
        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        internal static void Added(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour mb && !loading && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void Activated(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var g in Subtree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                StopCoroutines(mb);
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
            }
        }

        /// <summary>Calls a script's method by name, as Unity's messages do; false when it has none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            var type = mb.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method == null) return false;
            try { method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, type.Name + "." + name); }
            return true;
        }

        /// <summary>Runs a host action (a button, an animation event) and logs its exception like a callback.</summary>
        public static void Guard(Action action, string where)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, where); }
            catch (Exception e) { Debug.LogException(e, where); }
        }

        internal static IEnumerable<Object> Find(Type type) =>
            components.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy);

        // ---- Invoke and coroutines ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) =>
            invokes.Add((mb, method, time + delay, ++invokeOrder));
        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => (object)i.target == mb && i.method == method);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e, c.owner.GetType().Name + " coroutine"); return; }
            c.waitFor = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = time + w.seconds;
        }

        /// <summary>
        /// Any other yielded value, a WaitForEndOfFrame for one, waits a frame here, while Unity
        /// resumes it at the end of the same frame.
        /// </summary>
        static bool Ready(Coroutine c) => c.waitFor switch
        {
            Coroutine other => other.done,
            WaitForSeconds _ => Due(c.resumeAt) && Time.frameCount > c.frame,
            _ => Time.frameCount > c.frame,
        };

        // ---- Destroy ----
        internal static void DestroyLater(GameObject go, float delay)
        {
            if (go == null) return;
            if (delay <= 0) pendingDestroys.Add(go);
            else timedDestroys.Add((go, time + delay));
        }

        static void Flush()
        {
            while (pendingDestroys.Count > 0)
            {
                var list = pendingDestroys.ToList();
                pendingDestroys.Clear();
                foreach (var go in list) DestroyNow(go);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            var all = Subtree(go).ToList();
            go.transform.parent?.children.Remove(go.transform);
            // Unity calls OnDisable on enabled, active scripts before OnDestroy; here only
            // OnDestroy is sent.
            foreach (var mb in all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
                Call(mb, "OnDestroy", null);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
            }
            var gone = new HashSet<GameObject>(all);
            objects.RemoveAll(gone.Contains);
            components.RemoveAll(c => c.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
        }

        // ---- Instantiate ----
        internal static T Copy<T>(T original, Vector3? position) where T : Object
        {
            if (original is GameObject go) return (T)(Object)CopyTree(go, position);
            return (T)original.CloneShallow();
        }

        static GameObject CopyTree(GameObject original, Vector3? position)
        {
            var map = new Dictionary<object, object>();
            var made = new List<Component>();
            GameObject Clone(GameObject src, Transform parent)
            {
                var g = new GameObject(parent == null ? src.name + "(Clone)" : src.name)
                { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
                map[src] = g; map[src.transform] = g.transform;
                g.transform.localScale = src.transform.localScale;
                g.transform.localPosition = src.transform.localPosition;
                if (parent != null) g.transform.SetParentRaw(parent);
                foreach (var comp in src.components.Where(x => !(x is Transform)))
                {
                    var copy = (Component)Activator.CreateInstance(comp.GetType());
                    // Every field is copied, private and non-serialized ones too, where Unity's
                    // Instantiate copies only serialized fields and leaves the rest at their
                    // initial values.
                    foreach (var f in Fields(comp.GetType())) f.SetValue(copy, f.GetValue(comp));
                    if (comp is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                    copy.Attach(g);
                    map[comp] = copy;
                    made.Add(copy);
                }
                foreach (var child in src.transform.children.ToList()) Clone(child.gameObject, g.transform);
                return g;
            }
            var root = Clone(original, null);
            root.activeSelfValue = original.activeSelfValue;
            root.transform.localPosition = position ?? original.transform.position;
            foreach (var copy in made)
                foreach (var f in Fields(copy.GetType())) f.SetValue(copy, Remap(f.GetValue(copy), map));
            foreach (var copy in made) components.Add(copy);
            if (!loading && root.activeInHierarchy)
                foreach (var copy in made.OfType<MonoBehaviour>().ToList())
                    if (copy.gameObject.activeInHierarchy && !copy.destroyed) Wake(copy);
            return root;
        }

        /// <summary>A copy's own value: references into the copied hierarchy point at the copies, collections are new.</summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Unity does not serialize dictionaries, so its clone keeps only what the field
            // initializer makes; here the entries are copied.
            if (value is IDictionary dictionary) return Activator.CreateInstance(value.GetType(), dictionary);
            return value;
        }

        /// <summary>The fields a script or engine component keeps, below the engine's own base classes.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        // ---- 2D physics ----
        static List<Collider2D> Colliders() =>
            components.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();

        static void PhysicsStep()
        {
            // Bodies move by velocity alone, with no gravity or collision response, unlike a
            // default Rigidbody2D in Unity.
            foreach (var rb in components.OfType<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy).ToList())
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            var all = Colliders();
            var now = new Dictionary<(long, long), (Collider2D a, Collider2D b)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // A pair counts even when neither object has a Rigidbody2D, which Unity needs
                    // before it sends trigger messages.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                        now[(a.id, b.id)] = (a, b);
                }
            var before = touching;
            touching = now;
            // Only enter and exit messages are sent; Unity also sends OnTriggerStay2D each frame a
            // pair keeps touching.
            foreach (var pair in now.Where(p => !before.ContainsKey(p.Key)).Select(p => p.Value).ToList())
            {
                Send(pair.a, pair.b, "OnTriggerEnter2D");
                Send(pair.b, pair.a, "OnTriggerEnter2D");
            }
            foreach (var pair in before.Where(p => !now.ContainsKey(p.Key)).Select(p => p.Value).ToList())
            {
                if (pair.a != null) Send(pair.a, pair.b, "OnTriggerExit2D");
                if (pair.b != null) Send(pair.b, pair.a, "OnTriggerExit2D");
            }
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, other);
        }

        internal static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int mask)
        {
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (var c in Colliders())
            {
                if (((1 << c.gameObject.layer) & mask) == 0) continue;
                float t = c.RayDistance(origin, direction.normalized);
                if (t >= 0 && t <= distance && t < bestT) { bestT = t; best = c; }
            }
            // Only the collider is filled in; point, normal and distance stay at their defaults,
            // which Unity sets on a hit.
            return new RaycastHit2D { collider = best };
        }
    }
}
