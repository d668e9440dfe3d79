// Stands in for the Unity player loop: the host (Player, tests) drives frames through this class.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        private static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        private static readonly List<Action> frameStartActions = new List<Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static string AssetsFolder { get; set; } = "";
        public static event Action<float> OnFrame;
        public static IEnumerable<GameObject> RootObjects => Roots().ToArray();

        // Like Unity, continuations of awaited tasks come back to the frame loop.
        private sealed class FrameContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
            public override SynchronizationContext CreateCopy() => this;
            internal void Run()
            {
                var n = posted.Count;
                while (n-- > 0 && posted.TryDequeue(out var p)) Guard(() => p.Item1(p.Item2));
            }
        }
        private static readonly FrameContext context = new FrameContext();
        private static void UseFrameContext()
        {
            if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(context);
        }

        public static void Tick(float deltaTime)
        {
            UseFrameContext();
            if (!initialized) RunInitializeOnLoadMethods();
            Time.Advance(deltaTime);
            context.Run();
            Input.BeginFrame();
            var actions = frameStartActions.ToArray();
            frameStartActions.Clear();
            foreach (var a in actions) Guard(a);

            foreach (var mb in pendingStart.ToArray())
            {
                if (mb.destroyed) { pendingStart.Remove(mb); continue; }
                if (!mb.isActiveAndEnabled || !mb.enableCalled) continue;
                pendingStart.Remove(mb);
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.enableCalled && !mb.destroyed) Call(mb, "Update");

            foreach (var t in invokes.ToArray())
            {
                if (t.owner.destroyed) { invokes.Remove(t); continue; }
                if (Time.time < t.due || !invokes.Contains(t)) continue;
                if (t.rate > 0f) t.due += t.rate; else invokes.Remove(t);
                // The lookup also accepts a method with one parameter, which is then called with
                // null, and a name that matches nothing is skipped silently. Unity's Invoke calls
                // only parameterless methods and logs an error when the method cannot be called.
                CallByName(t.owner, t.method, null);
            }

            RunCoroutines(false);
            var onFrame = OnFrame;
            if (onFrame != null) Guard(() => onFrame(Time.deltaTime));

            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.enableCalled && !mb.destroyed) Call(mb, "LateUpdate");
            RunCoroutines(true);

            foreach (var d in destroyQueue.ToArray())
                if (d.time <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.obj);
                }
        }

        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parentT == null).ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            frameStartActions.Clear();
            Time.ResetClock();
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
            SceneManagement.SceneManager.ResetScenes();
            Input.ResetState();
            initialized = false;
        }

        // Unity runs these static methods once at start-up; here, at the first frame
        private static bool initialized;
        private static void RunInitializeOnLoadMethods()
        {
            initialized = true;
            var found = new List<(MethodInfo method, RuntimeInitializeLoadType when)>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !asm.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters) found.Add((m, a.loadType));
                    }
            }
            // Only BeforeSceneLoad is sorted ahead. Every other load type runs after it here,
            // together with AfterSceneLoad. This includes SubsystemRegistration,
            // AfterAssembliesLoaded and BeforeSplashScreen, which Unity runs before
            // BeforeSceneLoad.
            foreach (var f in found.OrderBy(f => f.when == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1))
                Invoke(null, f.method, null);
        }

        internal static void AtNextFrame(Action a) => frameStartActions.Add(a);

        internal static IEnumerable<GameObject> Roots() => objects.Where(g => !g.isAsset && !g.destroyed && g.transform.parentT == null);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.isAsset && !g.destroyed).ToArray();
        internal static int RootIndex(GameObject go) => Roots().ToList().IndexOf(go);
        internal static void SetRootIndex(GameObject go, int index)
        {
            var roots = Roots().ToList();
            roots.Remove(go);
            objects.Remove(go);
            if (index >= roots.Count) objects.Add(go);
            else objects.Insert(objects.IndexOf(roots[Math.Max(0, index)]), go);
        }

        internal static void Register(GameObject go)
        {
            UseFrameContext();
            objects.Add(go);
        }
        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (Transform c in go.transform) SetAsset(c.gameObject, asset);
        }

        internal static void Track(MonoBehaviour mb) => behaviours.Add(mb);

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) AwakeAndEnable(mb);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        private static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Call(mb, "OnDisable");
                }
            foreach (var co in coroutines.ToArray())
                if (co.owner.gameObject == go) StopCoroutine(co);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag) AwakeAndEnable(mb);
            else if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t <= 0f && obj is Component c && !(c is Transform) && c.gameObject != null && c.gameObject.isAsset) { DestroyNow(obj); return; }
            destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy) Deactivate(go);
                    DestroyTree(go);
                    go.transform.parentT?.children.Remove(go.transform);
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                    c.gameObject?.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }

        private static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
            if (mb.awoken) Call(mb, "OnDestroy");
            mb.destroyed = true;
            behaviours.Remove(mb);
            pendingStart.Remove(mb);
            invokes.RemoveAll(i => i.owner == (object)mb);
            foreach (var co in coroutines.ToArray()) if (ReferenceEquals(co.owner, mb)) StopCoroutine(co);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner) && match(co)) StopCoroutine(co);
        }

        private static void StopCoroutine(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                var w = co.wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (Time.frameCount <= co.lastFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
                else if (w is AsyncOperation op) ready = op.isDone;
                else if (w is Coroutine other) ready = other.done;
                else ready = true;
                if (ready) Step(co);
            }
        }

        private static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.wait = null;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    StopCoroutine(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { StopCoroutine(co); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = cur;
                if (cur is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
            => invokes.Add(new InvokeTimer { owner = owner, method = method, due = Time.time + Math.Max(0f, time), rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => invokes.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

        // ---- reflection calls ----
        // the most derived method of that name, any visibility; lifecycle messages take no parameters, SendMessage/Invoke up to one
        private static MethodInfo Find(Type type, string name, int maxParams)
        {
            if (methods.TryGetValue((type, name, maxParams), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= maxParams && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name, maxParams)] = m;
            return m;
        }

        private static void Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name, 0);
            if (m == null) return;
            var r = Invoke(mb, m, null);
            if (r is IEnumerator e && name == "Start" && !mb.destroyed) StartCoroutine(mb, e, null);
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name, 1);
            if (m == null) return null;
            return Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        private static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
