// A plain stand-in for the Unity engine, written for this game's scripts: Unity cannot run here and is not rebuilt.
// It holds the members that the game calls (see ../shared/unity-standin.md) and the few host-side calls that the
// start (example/) and the tests need to drive it: Engine steps the frames, builds a scene with the builder that the
// host registers, marks prefabs; Input takes the buttons held in a frame; a collider takes a radius.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        static readonly List<GameObject> itsObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> itsBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> itsColliders = new List<Collider>();
        internal static readonly List<Collider2D> itsColliders2D = new List<Collider2D>();
        internal static readonly List<Rigidbody> itsBodies = new List<Rigidbody>();
        internal static readonly List<AudioSource> itsAudios = new List<AudioSource>();
        internal static readonly List<ParticleSystem> itsParticles = new List<ParticleSystem>();
        internal static readonly List<Camera> itsCameras = new List<Camera>();
        static readonly List<Coroutine> itsCoroutines = new List<Coroutine>();
        static readonly List<Invocation> itsInvokes = new List<Invocation>();
        static readonly List<(Object target, float time)> itsDestroyQueue = new List<(Object, float)>();
        static readonly List<Component> itsAwakeQueue = new List<Component>();
        static readonly Dictionary<int, Action> itsScenes = new Dictionary<int, Action>();
        static int itsBuilding;
        static int itsSuspend;
        static int itsPendingScene = -1;

        internal static int itsFrame;
        internal static float itsTime;
        internal static float itsDeltaTime = FrameStep;

        /// <summary>Where print and the engine's own lines go (standard output unless the host points it elsewhere).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions thrown by the game's callbacks, as Unity's console would list them.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static int CurrentScene { get; private set; } = -1;
        /// <summary>Called after a scene has been built, with its index.</summary>
        public static Action<int> SceneLoaded;
        /// <summary>Called each fixed step after the rigidbodies moved (where a host raises contacts).</summary>
        public static Action PhysicsStepped;

        // ---- host side -------------------------------------------------------------------------------------

        public static void RegisterScene(int index, Action builder) { itsScenes[index] = builder; }
        public static bool HasScene(int index) => itsScenes.ContainsKey(index);
        public static int PendingScene => itsPendingScene;

        /// <summary>Unloads the current scene and builds scene n at once with its registered builder.</summary>
        public static void LoadScene(int index)
        {
            itsPendingScene = -1;
            UnloadAll();
            CurrentScene = index;
            BeginBuild();
            try { itsScenes[index](); }
            finally { EndBuild(); }
            ProcessDestroyQueue();
            SceneLoaded?.Invoke(index);
        }

        /// <summary>While building, added components wait; EndBuild wakes them in the order they were added.</summary>
        internal static void BeginBuild() { itsBuilding++; }
        internal static void EndBuild()
        {
            if (--itsBuilding > 0) return;
            var queue = itsAwakeQueue.ToArray();
            itsAwakeQueue.Clear();
            foreach (Component c in queue)
            {
                if (!c.itsDestroyed && c.gameObject.IsLive) Awaken(c);
            }
        }

        /// <summary>Makes an object (and what hangs under it) a prefab: it never wakes and no query finds it.</summary>
        public static T MarkPrefab<T>(T root) where T : Object
        {
            MarkAsset(root is GameObject g ? g : ((Component)(Object)root).gameObject);
            return root;
        }
        internal static void MarkAsset(GameObject g)
        {
            g.itsAsset = true;
            foreach (Transform child in g.transform.itsChildren) MarkAsset(child.gameObject);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            itsFrame++;
            // Time moves by exactly 0.02 s a frame, and FixedUpdate runs once per frame; Unity
            // measures real frame time and runs as many fixed steps as the elapsed time needs,
            // possibly none.
            itsTime = itsFrame * FrameStep;
            itsDeltaTime = FrameStep;
            Input.NextFrame();
            RunStarts();
            CallStarted(l => l.FixedUpdate);
            Physics.Simulate(FrameStep);
            PhysicsStepped?.Invoke();
            RunStarts();
            CallStarted(l => l.Update);
            RunInvokes();
            RunCoroutines();
            foreach (AudioSource a in itsAudios.ToArray()) a.Advance(FrameStep);
            foreach (ParticleSystem p in itsParticles.ToArray()) p.Advance(FrameStep);
            CallStarted(l => l.LateUpdate);
            ProcessDestroyQueue();
            Compact();
            if (itsPendingScene >= 0 && itsScenes.ContainsKey(itsPendingScene)) LoadScene(itsPendingScene);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Forgets the whole scene, the time, the prefs read and the input: a new start.</summary>
        public static void Reset()
        {
            UnloadAll();
            itsScenes.Clear();
            itsFrame = 0;
            itsTime = 0f;
            itsPendingScene = -1;
            CurrentScene = -1;
            QuitRequested = false;
            Errors.Clear();
            SceneLoaded = null;
            PhysicsStepped = null;
            Input.Clear();
            PlayerPrefs.Reset();
            Screen.Reset();
            Cursor.current = null;
            AudioListener.volume = 1f;
            UI.InputField.focused = null;
            Physics.ClearIgnored();
        }

        internal static void RequestScene(int index) { itsPendingScene = index; }

        internal static void Print(string line) { Output?.Invoke(line); }

        internal static void Report(Exception e, Object context)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string where = context != null && !context.itsDestroyed ? " (" + context.GetType().Name + " on " + context.name + ")" : "";
            string frame = e.StackTrace?.Split('\n')[0].Trim() ?? "";
            string line = e.GetType().Name + ": " + e.Message + where + " " + frame;
            Errors.Add(line);
            Print(line);
        }

        // ---- objects and lifecycle ---------------------------------------------------------------------------

        internal static void Register(GameObject g) { itsObjects.Add(g); }
        internal static IEnumerable<GameObject> SceneObjects() => itsObjects.ToArray();

        internal static void ComponentAdded(Component c)
        {
            switch (c)
            {
                case MonoBehaviour m: itsBehaviours.Add(m); break;
                case Collider col: itsColliders.Add(col); break;
                case Collider2D col2: itsColliders2D.Add(col2); break;
                case Rigidbody body: itsBodies.Add(body); break;
                case AudioSource audio: itsAudios.Add(audio); break;
                case ParticleSystem ps: itsParticles.Add(ps); break;
                case Camera cam: itsCameras.Add(cam); break;
            }
            if (itsSuspend > 0) return;
            if (itsBuilding > 0) itsAwakeQueue.Add(c);
            else if (c.gameObject.IsLive) Awaken(c);
        }

        internal static void Awaken(Component c)
        {
            if (!c.itsAwoken)
            {
                c.itsAwoken = true;
                if (c is MonoBehaviour m) Call(m, Lifecycle.Get(m.GetType()).Awake);
                else c.EngineAwake();
            }
            if (!c.itsDestroyed && c.gameObject.IsLive && (!(c is Behaviour b) || b.enabled)) Enable(c);
        }

        static void Enable(Component c)
        {
            if (c.itsEnableCalled || c.itsDestroyed) return;
            c.itsEnableCalled = true;
            if (c is MonoBehaviour m) Call(m, Lifecycle.Get(m.GetType()).OnEnable);
            else c.EngineEnable();
        }

        static void Disable(Component c)
        {
            if (!c.itsEnableCalled) return;
            c.itsEnableCalled = false;
            if (c is MonoBehaviour m) Call(m, Lifecycle.Get(m.GetType()).OnDisable);
            else c.EngineDisable();
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.itsAwoken || !b.gameObject.IsLive || itsSuspend > 0) return;
            if (b.enabled) Enable(b); else Disable(b);
        }

        internal static void ActiveChanged(GameObject g, bool before)
        {
            if (itsSuspend > 0 || g.IsLive == before) return;
            if (g.IsLive)
            {
                if (itsBuilding > 0) { QueueTree(g.transform); return; }
                WakeTree(g.transform);
            }
            else SleepTree(g.transform);
        }

        static void QueueTree(Transform t)
        {
            foreach (Component c in t.gameObject.itsComponents) if (!c.itsAwoken) itsAwakeQueue.Add(c);
            foreach (Transform child in t.itsChildren) QueueTree(child);
        }

        static void WakeTree(Transform t)
        {
            GameObject g = t.gameObject;
            if (!g.IsLive) return;
            foreach (Component c in g.itsComponents.ToArray())
            {
                if (!c.itsDestroyed && g.IsLive) Awaken(c);
            }
            foreach (Transform child in t.itsChildren.ToArray()) WakeTree(child);
        }

        static void SleepTree(Transform t)
        {
            foreach (Component c in t.gameObject.itsComponents.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (Transform child in t.itsChildren.ToArray()) SleepTree(child);
        }

        /// <summary>Calls a per-frame message on every started, enabled, live behaviour.</summary>
        static void CallStarted(Func<Lifecycle, MethodInfo> message)
        {
            foreach (MonoBehaviour b in itsBehaviours.ToArray())
            {
                if (b.itsStarted && b.enabled && b.gameObject.IsLive) Call(b, message(Lifecycle.Get(b.GetType())));
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in itsBehaviours.ToArray())
            {
                if (b.itsAwoken && !b.itsStarted && b.enabled && b.gameObject.IsLive)
                {
                    b.itsStarted = true;
                    object result = Call(b, Lifecycle.Get(b.GetType()).Start);
                    if (result is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
        }

        internal static object Call(MonoBehaviour b, MethodInfo method, params object[] args)
        {
            if (method == null || b.itsDestroyed) return null;
            try { return method.Invoke(b, args.Length == 0 ? null : args); }
            catch (Exception e) { Report(e, b); return null; }
        }

        internal static void Destroy(Object obj, float delay = 0f)
        {
            if (obj is null || obj.itsDestroyed) return;
            itsDestroyQueue.Add((obj, itsTime + delay));
        }

        static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 8 && itsDestroyQueue.Count > 0; guard++)
            {
                var due = itsDestroyQueue.FindAll(x => x.time <= itsTime + 1E-4f);
                if (due.Count == 0) break;
                itsDestroyQueue.RemoveAll(x => x.time <= itsTime + 1E-4f);
                foreach (var (target, _) in due) DestroyNow(target);
            }
        }

        /// <summary>Destroys at once (the end of frame has come).</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.itsDestroyed) return;
            // A Transform passed here takes its whole GameObject with it; Unity refuses to destroy
            // a Transform and logs an error.
            if (obj is GameObject g)
            {
                Transform parent = g.transform.parent;
                DestroyTree(g.transform);
                parent?.itsChildren.Remove(g.transform);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                Disable(c);
                if (c.itsAwoken) CallDestroy(c);
                c.gameObject.itsComponents.Remove(c);
                c.itsDestroyed = true;
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            else obj.itsDestroyed = true;
        }

        static void DestroyTree(Transform t)
        {
            GameObject g = t.gameObject;
            foreach (Component c in g.itsComponents.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (Component c in g.itsComponents.ToArray())
            {
                if (c.itsAwoken) CallDestroy(c);
                c.itsDestroyed = true;
            }
            foreach (Transform child in t.itsChildren.ToArray()) DestroyTree(child);
            g.itsDestroyed = true;
        }

        static void CallDestroy(Component c)
        {
            if (c is MonoBehaviour m) Call(m, Lifecycle.Get(m.GetType()).OnDestroy);
            else c.EngineDestroy();
        }

        static void UnloadAll()
        {
            foreach (GameObject g in itsObjects.ToArray())
            {
                // Every live root object is destroyed without exception; Unity keeps objects
                // passed to DontDestroyOnLoad across a scene load.
                if (!g.itsDestroyed && g.transform.parent == null) DestroyTree(g.transform);
            }
            itsObjects.Clear();
            itsBehaviours.Clear();
            itsColliders.Clear();
            itsColliders2D.Clear();
            itsBodies.Clear();
            itsAudios.Clear();
            itsParticles.Clear();
            itsCameras.Clear();
            itsCoroutines.Clear();
            itsInvokes.Clear();
            itsDestroyQueue.Clear();
            itsAwakeQueue.Clear();
        }

        static void Compact()
        {
            if (itsFrame % 50 != 0) return;
            itsObjects.RemoveAll(g => g.itsDestroyed);
            itsBehaviours.RemoveAll(b => b.itsDestroyed);
            itsColliders.RemoveAll(c => c.itsDestroyed);
            itsColliders2D.RemoveAll(c => c.itsDestroyed);
            itsBodies.RemoveAll(c => c.itsDestroyed);
            itsAudios.RemoveAll(c => c.itsDestroyed);
            itsParticles.RemoveAll(c => c.itsDestroyed);
            itsCameras.RemoveAll(c => c.itsDestroyed);
        }

        // ---- coroutines and invokes ----------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.IsLive)
            {
                Print("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            Advance(c);
            if (!c.itsDone) itsCoroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                while (c.itsStack.Count > 0)
                {
                    IEnumerator top = c.itsStack.Peek();
                    if (!top.MoveNext())
                    {
                        c.itsStack.Pop();
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested)
                    {
                        c.itsStack.Push(nested);
                        continue;
                    }
                    c.itsWait = y;
                    c.itsReadyFrame = itsFrame + 1;
                    if (y is WaitForSeconds w) c.itsReadyTime = itsTime + w.itsSeconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e, c.itsOwner);
            }
            c.itsDone = true;
        }

        static bool Ready(Coroutine c)
        {
            if (itsFrame < c.itsReadyFrame) return false;
            switch (c.itsWait)
            {
                case WaitForSeconds _: return itsTime >= c.itsReadyTime - 1E-4f;
                case WaitUntil u: return u.itsPredicate();
                case WaitWhile w: return !w.itsPredicate();
                case Coroutine other: return other.itsDone;
                // Any other yielded value, null included, resumes in the next frame's coroutine
                // pass after Update; Unity resumes WaitForFixedUpdate after physics and
                // WaitForEndOfFrame after rendering.
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in itsCoroutines.ToArray())
            {
                if (c.itsDone) continue;
                if (c.itsOwner.itsDestroyed || !c.itsOwner.gameObject.IsLive) { c.itsDone = true; continue; }
                bool ready;
                try { ready = Ready(c); }
                catch (Exception e) { Report(e, c.itsOwner); c.itsDone = true; continue; }
                if (ready) Advance(c);
            }
            itsCoroutines.RemoveAll(c => c.itsDone);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in itsCoroutines) if (c.itsOwner == (object)owner) c.itsDone = true;
        }

        sealed class Invocation
        {
            public MonoBehaviour itsOwner;
            public string itsName;
            public float itsTime;
            public float itsRate;
            public bool itsDone;
        }

        internal static void Invoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            itsInvokes.Add(new Invocation { itsOwner = owner, itsName = name, itsTime = itsTime + delay, itsRate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (Invocation i in itsInvokes)
            {
                if (i.itsOwner == (object)owner && (name == null || i.itsName == name)) i.itsDone = true;
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in itsInvokes.ToArray())
            {
                if (i.itsDone) continue;
                if (i.itsOwner.itsDestroyed) { i.itsDone = true; continue; }
                if (itsTime + 1E-4f < i.itsTime) continue;
                // A name with no matching method does nothing here; Unity logs that the method
                // couldn't be called.
                Call(i.itsOwner, Messages.Find(i.itsOwner.GetType(), i.itsName));
                if (i.itsRate > 0f) i.itsTime += i.itsRate; else i.itsDone = true;
            }
            itsInvokes.RemoveAll(i => i.itsDone);
        }

        // ---- Instantiate ------------------------------------------------------------------------------------

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject go ? go : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            itsSuspend++;
            try
            {
                copy = CloneTree(source.transform, map).gameObject;
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Component src && !(src is Transform)) Serializer.CopyComponent(src, (Component)pair.Value, map);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                    if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
                }
                else
                {
                    copy.transform.position = position ?? source.transform.position;
                    copy.transform.rotation = rotation ?? source.transform.rotation;
                }
            }
            finally { itsSuspend--; }
            if (copy.IsLive)
            {
                if (itsBuilding > 0) QueueTree(copy.transform);
                else WakeTree(copy.transform);
            }
            return (Object)map[original];
        }

        static Transform CloneTree(Transform source, Dictionary<object, object> map)
        {
            GameObject src = source.gameObject;
            var dst = new GameObject(src.name, source is RectTransform, false);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.itsActiveSelf = src.itsActiveSelf;
            dst.transform.localPosition = source.localPosition;
            dst.transform.localRotation = source.localRotation;
            dst.transform.localScale = source.localScale;
            map[src] = dst;
            map[source] = dst.transform;
            if (source is RectTransform rs) ((RectTransform)dst.transform).sizeDelta = rs.sizeDelta;
            foreach (Component c in src.itsComponents)
            {
                if (c is Transform || c.itsDestroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(dst);
                dst.itsComponents.Add(nc);
                ComponentAdded(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.itsChildren)
            {
                if (child.gameObject.itsDestroyed) continue;
                Transform nt = CloneTree(child, map);
                nt.SetParent(dst.transform, false);
            }
            return dst.transform;
        }
    }

    /// <summary>Finds the methods that Unity calls by name: private ones and those declared in a base class count.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> itsCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (itsCache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
                }
                if (found != null) break;
            }
            itsCache[(type, name)] = found;
            return found;
        }

        static bool Deliver(GameObject g, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in g.itsComponents.ToArray())
            {
                if (!(c is MonoBehaviour m) || c.itsDestroyed) continue;
                MethodInfo method = Find(m.GetType(), name);
                if (method == null) continue;
                received = true;
                ParameterInfo[] ps = method.GetParameters();
                if (ps.Length == 0) Engine.Call(m, method);
                else
                {
                    Type pt = ps[0].ParameterType;
                    object arg = hasValue && (value == null || pt.IsInstanceOfType(value)) ? value
                        : pt.IsValueType ? Activator.CreateInstance(pt) : null;
                    if (hasValue && value != null && !pt.IsInstanceOfType(value))
                    {
                        Engine.Print("SendMessage " + name + ": argument " + value.GetType().Name + " does not fit " + pt.Name);
                        continue;
                    }
                    Engine.Call(m, method, arg);
                }
            }
            return received;
        }

        internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!g.IsLive) return;
            bool received = Deliver(g, name, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver) Engine.Print("SendMessage " + name + " has no receiver!");
        }

        internal static void Broadcast(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!g.IsLive) return;
            bool received = Walk(g.transform, name, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver) Engine.Print("BroadcastMessage " + name + " has no receiver!");
        }

        static bool Walk(Transform t, string name, object value, bool hasValue)
        {
            if (!t.gameObject.IsLive) return false;
            bool received = Deliver(t.gameObject, name, value, hasValue);
            foreach (Transform child in t.itsChildren.ToArray()) received |= Walk(child, name, value, hasValue);
            return received;
        }
    }

    internal sealed class Lifecycle
    {
        public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
        static readonly Dictionary<Type, Lifecycle> itsCache = new Dictionary<Type, Lifecycle>();

        static MethodInfo Plain(Type t, string name)
        {
            MethodInfo m = Messages.Find(t, name);
            return m != null && m.GetParameters().Length == 0 ? m : null;
        }

        public static Lifecycle Get(Type t)
        {
            if (!itsCache.TryGetValue(t, out Lifecycle l))
            {
                l = new Lifecycle
                {
                    Awake = Plain(t, "Awake"), OnEnable = Plain(t, "OnEnable"), Start = Plain(t, "Start"),
                    FixedUpdate = Plain(t, "FixedUpdate"), Update = Plain(t, "Update"), LateUpdate = Plain(t, "LateUpdate"),
                    OnDisable = Plain(t, "OnDisable"), OnDestroy = Plain(t, "OnDestroy"),
                };
                itsCache[t] = l;
            }
            return l;
        }
    }

    /// <summary>Copies a component's fields the way Unity serializes them, re-pointing references inside the copy.</summary>
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> itsCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly itsEngine = typeof(Object).Assembly;

        internal static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            if (itsCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == itsEngine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsNotSerialized) continue;
                    if (engine ? !f.IsInitOnly : IsSerialized(f)) list.Add(f);
                }
            }
            cached = list.ToArray();
            itsCache[type] = cached;
            return cached;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.Assembly == itsEngine && t.IsValueType) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable && !t.IsGenericType && !t.IsInterface && !t.IsAbstract;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                // A null stays null, even in a field of a plain [Serializable] class, which
                // Unity's serializer fills with a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    {
                        var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                        return copy;
                    }
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in list) copy.Add(CopyValue(item, map));
                        return copy;
                    }
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.Assembly == itsEngine || typeof(Delegate).IsAssignableFrom(t)) return v;
            if (!t.IsSerializable) return v;
            // Built from the value's runtime type; without SerializeReference, Unity serializes by
            // the field's declared type, so a subclass instance comes back as the base class.
            object clone = t.IsValueType ? v : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsNotSerialized) f.SetValue(clone, CopyValue(f.GetValue(v), map));
            }
            return clone;
        }
    }
}
