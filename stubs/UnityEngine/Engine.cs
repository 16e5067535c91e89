// Stand-in for the Unity engine: the player loop. It calls the behaviours' callbacks as Unity
// does (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), runs coroutines,
// clones prefabs, destroys at the end of a frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// The static lists and sets hold the whole world's state. Behaviours lists every registered
    /// behaviour, and Awoken, Enabled and Started record which callbacks each one has had, so Wake,
    /// Sleep and the frame loop don't send a callback twice for the same state. Frame advances the
    /// clocks and steps input, canvas placement and physics. It then calls Start for newly awoken
    /// behaviours, processes UI events, runs Update, resumes coroutines and queued later actions,
    /// and runs LateUpdate. Last it advances scene loading, resumes end-of-frame coroutines and
    /// destroys what was queued. Clone copies a hierarchy, remaps references inside it through a
    /// map, and wakes the copy only after every component is registered.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        internal static readonly List<Object> ToDestroy = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly HashSet<Behaviour> Awoken = new HashSet<Behaviour>(), Enabled = new HashSet<Behaviour>(), Started = new HashSet<Behaviour>();
        internal static bool Building;

        // ---- callbacks ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static object Call(Behaviour b, string name, params object[] args)
        {
            if (!(b is MonoBehaviour)) return null;
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e && name == "Start") StartCoroutine((MonoBehaviour)b, e, null);
                return r;
            }
            catch (TargetInvocationException ex) { Error(ex.InnerException, b, name); }
            return null;
        }

        internal static void Error(Exception ex, Object where, string what)
        {
            StandIn.Errors.Add(ex);
            Console.WriteLine($"Exception in {where?.GetType().Name}.{what} on '{(where is Component c && c.gameObjectRef != null ? c.gameObjectRef.name : "")}': {ex}");
        }

        // Sends a message to every behaviour on an object (physics and application messages).
        internal static void Send(GameObject g, string name, object arg)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && Awoken.Contains(b)) Call(b, name, arg);
        }

        // A new component joins the loop; outside a scene's build it wakes at once, unless the
        // caller wakes a whole clone after registering all of it.
        internal static void Added(Component c, bool wake = true)
        {
            if (c is Collider2D col) Physics2D.Colliders.Add(col);
            if (!(c is Behaviour b)) return;
            Behaviours.Add(b);
            if (wake && !Building && c.gameObjectRef.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.gameObjectRef.activeInHierarchy) return;
            if (Awoken.Add(b)) Call(b, "Awake");
            if (!b.destroyed && b.enabled && b.gameObjectRef.activeInHierarchy && Enabled.Add(b)) Call(b, "OnEnable");
        }

        static void Sleep(Behaviour b)
        {
            if (Enabled.Remove(b)) Call(b, "OnDisable");
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject x in Subtree(c.gameObject)) yield return x;
        }

        internal static void HierarchyActiveChanged(GameObject g, bool active)
        {
            if (Building || g.prefab) return;
            foreach (GameObject x in Subtree(g).ToList())
            {
                if (active && !x.activeInHierarchy) continue;
                foreach (Component c in x.components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    if (active) Wake(b);
                    else
                    {
                        Sleep(b);
                        if (b is MonoBehaviour mb) StopCoroutines(k => k.owner == mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (Building || !Awoken.Contains(b) || !b.gameObjectRef.activeInHierarchy) return;
            if (b.enabled) { if (Enabled.Add(b)) Call(b, "OnEnable"); }
            else Sleep(b);
        }

        // Awake and OnEnable for everything a scene built, before any Start.
        internal static void WakeAll()
        {
            foreach (Behaviour b in Behaviours.ToArray())
                if (!Awoken.Contains(b)) Wake(b);
        }

        internal static void MarkPrefab(GameObject g, bool prefab)
        {
            foreach (GameObject x in Subtree(g)) x.prefab = prefab;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObjectRef.activeInHierarchy)
            {
                Debug.Log($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in Coroutines.Where(x => which(x)).ToList()) { c.done = true; Coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.waitingFor = null; c.until = float.NegativeInfinity; c.untilReal = float.NegativeInfinity; c.endOfFrame = false;
            while (true)
            {
                IEnumerator top = c.nested.Count > 0 ? c.nested.Peek() : c.routine;
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Error(ex, c.owner, "coroutine"); more = false; c.nested.Clear(); }
                if (c.done) return;
                if (!more)
                {
                    if (c.nested.Count > 0) { c.nested.Pop(); continue; }
                    c.done = true; Coroutines.Remove(c); return;
                }
                object y = top.Current;
                switch (y)
                {
                    case WaitForSeconds w: c.until = Time.time + w.seconds; return;
                    case WaitForSecondsRealtime r: c.untilReal = Time.realtimeSinceStartup + r.seconds; return;
                    case WaitForEndOfFrame _: c.endOfFrame = true; return;
                    case Coroutine other: c.waitingFor = other; return;
                    case AsyncOperation op: c.waitingFor = op; return;
                    case CustomYieldInstruction cy: c.waitingFor = cy; return;
                    case IEnumerator e: c.nested.Push(e); continue;
                    default: return;
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitingFor)
            {
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
            }
            return Time.time >= c.until && Time.realtimeSinceStartup >= c.untilReal;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObjectRef.activeInHierarchy) { c.done = true; Coroutines.Remove(c); continue; }
                if (endOfFrame != c.endOfFrame) continue;
                if (!endOfFrame && (c.frame == Time.frameCount || !Ready(c))) continue;
                Step(c);
            }
        }

        // ---- the frame ----
        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            // deltaTime is dt times timeScale with no upper limit, whereas Unity clamps it to
            // Time.maximumDeltaTime. A 2 s dt at scale 1 adds a full 2 s to Time.time here.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time advances only by the dt handed in, not by the wall clock as on Unity.
            // WaitForSecondsRealtime therefore ends after the summed dt values, however long the
            // frames really took.
            Time.realtimeSinceStartup += dt;
            Input.BeginFrame();
            Canvas.PlaceAll();
            // Physics steps at most once per frame, and not at all when scaled time is zero. Unity
            // steps physics on a fixed timestep, which may run several times or not at all in one
            // frame.
            if (Time.deltaTime > 0f) Physics2D.Step();
            foreach (Behaviour b in Behaviours.ToArray())
                if (!b.destroyed && b.enabled && Awoken.Contains(b) && b.gameObjectRef.activeInHierarchy && Started.Add(b)) Call(b, "Start");
            EventSystems.EventSystem.Process();
            foreach (Behaviour b in Behaviours.ToArray())
                if (!b.destroyed && Enabled.Contains(b) && Started.Contains(b)) Call(b, "Update");
            ResumeCoroutines(false);
            StandIn.RunLater();
            foreach (Behaviour b in Behaviours.ToArray())
                if (!b.destroyed && Enabled.Contains(b) && Started.Contains(b)) Call(b, "LateUpdate");
            SceneManagement.SceneManager.Progress();
            ResumeCoroutines(true);
            DestroyPending();
        }

        internal static void SendAll(string name, object arg)
        {
            foreach (Behaviour b in Behaviours.ToArray())
                if (!b.destroyed && Awoken.Contains(b) && b.gameObjectRef.activeInHierarchy) Call(b, name, arg);
        }

        // ---- destroying ----
        internal static void DestroyPending()
        {
            while (ToDestroy.Count > 0)
            {
                Object[] list = ToDestroy.ToArray();
                ToDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        /// <summary>
        /// A Transform falls through to the last branch and is only flagged destroyed, with no
        /// message. Unity refuses to destroy a Transform component and logs an error instead.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> all = Subtree(g).ToList();
                foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) if (c is Behaviour b) Sleep(b);
                foreach (GameObject x in all) foreach (Component c in x.components.ToArray())
                    {
                        if (c is Behaviour b && Awoken.Contains(b)) Call(b, "OnDestroy");
                        Forget(c);
                    }
                foreach (GameObject x in all) { x.destroyed = true; Objects.Remove(x); }
                g.transform.parentRef?.children.Remove(g.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b) { Sleep(b); if (Awoken.Contains(b)) Call(b, "OnDestroy"); }
                Forget(c);
                c.gameObjectRef.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) { Behaviours.Remove(b); Awoken.Remove(b); Enabled.Remove(b); Started.Remove(b); }
            if (c is MonoBehaviour mb) StopCoroutines(k => k.owner == mb);
            if (c is Collider2D col) Physics2D.Forget(col);
        }

        // ---- finding ----
        internal static Object[] Find(Type type, bool activeOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in Objects.ToArray())
            {
                if (g.destroyed || (activeOnly && !g.activeInHierarchy) || (activeOnly && g.prefab)) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            if (!activeOnly) found.AddRange(Assets.Where(a => !a.destroyed && type.IsInstanceOfType(a)));
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
        internal static readonly List<Object> Assets = new List<Object>();

        // ---- Instantiate: the prefab rule ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObjectRef;
            if (source == null) return (Object)CopyAsset(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject Copy(GameObject src, Transform under)
            {
                GameObject dst = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
                map[src] = dst; map[src.transform] = dst.transform;
                dst.transform.CopyFrom(src.transform);
                if (under != null) { dst.transform.parentRef = under; under.children.Add(dst.transform); }
                foreach (Component c in src.components.Skip(1).Where(x => !x.destroyed))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.gameObjectRef = dst;
                    dst.components.Add(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
                foreach (Transform ch in src.transform.children.ToArray()) Copy(ch.gameObject, dst.transform);
                return dst;
            }
            GameObject root = Copy(source, null);
            root.name = source.name + "(Clone)";
            foreach ((Component a, Component b) in pairs)
            {
                CopyFields(a, b, map);
                if (a is Behaviour ab) ((Behaviour)b).SetEnabledQuietly(ab.enabled);
                b.CopyFrom(a);
            }
            if (parent != null) { root.transform.parentRef = parent; parent.children.Add(root.transform); if (parent.gameObject.prefab) MarkPrefab(root, true); }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach ((Component _, Component b) in pairs) Added(b, false);
            if (!Building && root.activeInHierarchy)
                foreach ((Component _, Component b) in pairs) if (b is Behaviour bb) Wake(bb);
            return map[original];
        }

        static object CopyAsset(Object o)
        {
            Object n = (Object)Activator.CreateInstance(o.GetType(), true);
            CopyFields(o, n, new Dictionary<Object, Object>());
            n.name = o.name + "(Clone)";
            return n;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] f)) return f;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsDefined(typeof(NonSerializedAttribute), false) || fi.IsInitOnly) continue;
                    if (engine || fi.IsPublic || fi.IsDefined(typeof(SerializeField), false)) list.Add(fi);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Namespace?.StartsWith("UnityEngine") == true;
            foreach (FieldInfo fi in Fields(from.GetType()))
            {
                object v = fi.GetValue(from);
                if (!engine && !Serializable(fi.FieldType)) continue;
                fi.SetValue(to, DeepCopy(v, map));
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object DeepCopy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(DeepCopy(a.GetValue(i), map), i);
                    return na;
                case Events.UnityEventBase e: return e.CloneWith(map);
                case Delegate d: return Remap(d, map);
            }
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) n.Add(DeepCopy(x, map));
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    fi.SetValue(n, DeepCopy(fi.GetValue(v), map));
                return n;
            }
            return v;
        }

        internal static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            if (d == null) return null;
            Delegate result = null;
            foreach (Delegate one in d.GetInvocationList())
            {
                Delegate n = one;
                if (one.Target is Object o && map.TryGetValue(o, out Object m))
                    n = Delegate.CreateDelegate(one.GetType(), m, one.Method);
                result = Delegate.Combine(result, n);
            }
            return result;
        }

        // ---- a fresh world (a new run of the host, or a test) ----
        internal static void Reset()
        {
            foreach (GameObject g in Objects.ToArray())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Objects.Clear(); Behaviours.Clear(); ToDestroy.Clear(); Coroutines.Clear();
            Awoken.Clear(); Enabled.Clear(); Started.Clear(); Assets.Clear();
            Physics2D.Colliders.Clear();
            StandIn.ClearLater();
            Building = false;
        }
    }
}
