// Stand-in for the Unity engine's player loop: the object registry, the lifecycle messages, coroutines,
// Invoke, SendMessage, scene loading, OnMouseDown, the render step (UI rebuild, OnRenderObject, OnGUI) and
// the frame driver that the host (run/, tests) calls. Plain, only what the game calls; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // ---- what the host sets ----
        public static float FrameStep = 0.02f;
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<int> HeldMouseButtons = new HashSet<int>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 MousePosition;
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }

        // ---- registry ----
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static int deferDepth;
        static readonly List<Component> deferred = new List<Component>();

        internal static int CurrentSceneHandle = 1;
        static int activeHandle = 1;

        internal static void Register(Object o)
        {
            if (o is GameObject g) objects.Add(g);
            else if (o is Component c) components.Add(c);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed && !g.IsAsset) yield return g;
        }
        internal static List<GameObject> RootObjects()
        {
            return LiveObjects().Where(g => g.transform.parent == null).ToList();
        }
        internal static List<Object> FindLive(Type type, bool includeInactiveAndAssets)
        {
            var res = new List<Object>();
            if (type == typeof(GameObject) || type == typeof(Object))
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && (includeInactiveAndAssets || g.activeInHierarchy)) res.Add(g);
            foreach (var c in components.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactiveAndAssets || (c.go.activeInHierarchy && !(c is Behaviour b && !b.enabled))))
                    res.Add(c);
            return res;
        }

        // ---- lifecycle ----
        internal static void Refresh(Component c)
        {
            if (deferDepth > 0) { deferred.Add(c); return; }
            var mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.go.activeInHierarchy;
            }
            bool run = active && mb.enabled;
            if (run && !mb.running) { mb.running = true; CallMessage(mb, "OnEnable"); }
            else if (!run && mb.running)
            {
                mb.running = false;
                CallMessage(mb, "OnDisable");
                if (!mb.go.activeInHierarchy) StopCoroutines(mb, co => true);
            }
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Refresh(c);
            foreach (var child in g.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        // Awake and OnEnable of what is created inside wait until the whole build is done, as in a scene load.
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally
            {
                if (--deferDepth == 0)
                {
                    var list = deferred.ToArray();
                    deferred.Clear();
                    foreach (var c in list) Refresh(c);
                }
            }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        static MethodInfo Pick(Type type, string name, object value, bool hasValue)
        {
            var ms = Methods(type, name);
            if (hasValue)
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        static object Call(object target, MethodInfo m, object value)
        {
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                // Here any message method that returns IEnumerator is started as a coroutine,
                // Awake and Update included. Unity lets only some messages, such as Start, act as
                // coroutines and refuses others, such as Update.
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, m.Name);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void CallMessage(object target, string name)
        {
            var m = Pick(target.GetType(), name, null, false);
            if (m != null) Call(target, m, null);
        }

        // Returns what the method returned, without starting it as a coroutine when startRoutine is false.
        internal static object CallMethod(MonoBehaviour mb, string name, object value, bool hasValue, bool startRoutine)
        {
            var m = Pick(mb.GetType(), name, value, hasValue);
            if (m == null) return null;
            if (startRoutine) return Call(mb, m, value);
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static void Send(IList<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            int received = 0;
            foreach (var g in targets)
            {
                if (!g || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    var m = Pick(c.GetType(), name, value, true);
                    if (m == null) continue;
                    received++;
                    Call(c, m, value);
                }
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == (object)mb && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { Finish(co); return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = current;
                co.stepFrame = FrameCount;
                if (current is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.stepFrame >= FrameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.go.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // ---- Invoke ----
        class Invocation { public MonoBehaviour mb; public string name; public float at, repeat; }
        static readonly List<Invocation> invocations = new List<Invocation>();

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            invocations.Add(new Invocation { mb = mb, name = name, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            invocations.RemoveAll(i => i.mb == (object)mb && (name == null || i.name == name));
        }
        static void RunInvokes()
        {
            foreach (var inv in invocations.ToArray())
            {
                if (!invocations.Contains(inv) || Time.time < inv.at) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invocations.Remove(inv);
                if (!inv.mb) { invocations.Remove(inv); continue; }
                if (Pick(inv.mb.GetType(), inv.name, null, false) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.name + " couldn't be called.");
                else CallMethod(inv.mb, inv.name, null, false, true);
            }
        }

        // ---- destroy ----
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();

        internal static void ScheduleDestroy(Object o, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                for (int i = g.components.Count - 1; i >= 1; i--) DestroyComponent(g.components[i]);
                g.destroyed = true;
                g.transform.destroyed = true;
                components.Remove(g.transform);
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) { DestroyComponent(c); c.go.components.Remove(c); }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.running) { mb.running = false; CallMessage(mb, "OnDisable"); }
                if (mb.awoken) CallMessage(mb, "OnDestroy");
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
            components.Remove(c);
        }

        static void RunDestroys()
        {
            foreach (var pair in toDestroy.ToArray())
                if (Time.time >= pair.Value)
                {
                    toDestroy.Remove(pair);
                    if (pair.Key) DestroyNow(pair.Key);
                }
        }

        // ---- Instantiate ----
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static Object Clone(Object original, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            if (original is GameObject || original is Component)
            {
                var srcGo = original as GameObject ?? ((Component)original).gameObject;
                GameObject copy = null;
                Build(() =>
                {
                    int saved = CurrentSceneHandle;
                    CurrentSceneHandle = activeHandle;
                    try { copy = CopyTree(srcGo, map); }
                    finally { CurrentSceneHandle = saved; }
                    copy.name = srcGo.name + "(Clone)";
                    foreach (var pair in map.ToArray())
                        if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
                    place?.Invoke(copy.transform);
                });
                return map[original];
            }
            var clone = (Object)NewInstance(original.GetType());
            CopyFields(original, clone, map);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            if (!src.activeSelf) typeof(GameObject).GetField("selfActive", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dst, false);
            if (src.transform is RectTransform srt)
            {
                var rt = dst.AddComponent<RectTransform>();
                rt.sizeDelta = srt.sizeDelta; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot;
            }
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)NewInstance(c.GetType());
                nc.go = dst;
                dst.components.Add(nc);
                Register(nc);
                map[c] = nc;
                Refresh(nc);
            }
            foreach (var child in src.transform.children.ToArray())
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == engineAssembly) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return t.Assembly == engineAssembly || t.IsDefined(typeof(SerializableAttribute), false);
        }

        // As Unity's serializer leaves them: no serialized string, array, list or serializable class is null.
        internal static void FillSerializedDefaults(object target, int depth = 0)
        {
            if (depth > 7) return;
            for (var t = target.GetType(); t != null && t.Assembly != engineAssembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.GetValue(target) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var value = Activator.CreateInstance(ft);
                        f.SetValue(target, value);
                        FillSerializedDefaults(value, depth + 1);
                    }
                }
        }

        static readonly HashSet<string> engineState = new HashSet<string> { "go", "destroyed", "id", "awoken", "running", "started", "parentTransform", "children" };

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Assembly == engineAssembly && engineState.Contains(f.Name)) continue;
                    if (Serialized(f)) f.SetValue(dst, DeepCopy(f.GetValue(src), map, depth + 1));
                }
        }

        static object DeepCopy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || depth > 10) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(DeepCopy(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(DeepCopy(item, map, depth + 1));
                return copy;
            }
            if (!SerializableType(t) && !t.IsValueType) return v;
            var res = NewInstance(t);
            CopyFields(v, res, map, depth);
            return res;
        }

        // ---- scenes ----
        class SceneEntry { public string name; public Action build; public float loadSeconds; }
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly Dictionary<int, int> handleToIndex = new Dictionary<int, int>();
        static int nextHandle = 1;
        static int pendingLoad = -1;
        static readonly List<KeyValuePair<AsyncOperation, int>> asyncLoads = new List<KeyValuePair<AsyncOperation, int>>();

        // Registers what a scene holds, in build order; loadSeconds is how long a background load takes.
        public static void RegisterScene(string name, Action build, float loadSeconds = 0f)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new SceneEntry { name = name, build = build, loadSeconds = loadSeconds });
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
        internal static Scene ActiveScene { get { return new Scene(activeHandle); } }
        internal static string SceneName(int handle)
        {
            if (handle == Scene.DontDestroyHandle) return "DontDestroyOnLoad";
            return handleToIndex.TryGetValue(handle, out var i) ? scenes[i].name : "";
        }
        internal static bool SceneLoaded(int handle) { return handle == activeHandle || handle == Scene.DontDestroyHandle; }

        static void LogUnknown(string what)
        {
            Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        internal static bool RequestLoad(int index, string what)
        {
            if (index < 0 || index >= scenes.Count) { LogUnknown(what); return false; }
            pendingLoad = index;
            return true;
        }

        internal static AsyncOperation RequestLoadAsync(int index, string what)
        {
            if (index < 0 || index >= scenes.Count) { LogUnknown(what); return null; }
            var op = new AsyncOperation { startTime = Time.unscaledTime };
            asyncLoads.Add(new KeyValuePair<AsyncOperation, int>(op, index));
            return op;
        }

        // Loads a scene at once: everything not kept by DontDestroyOnLoad goes, the builder runs, sceneLoaded is raised.
        public static void LoadScene(string name) { LoadNow(SceneIndex(name), name); }
        static void LoadNow(int index, string what = null)
        {
            if (index < 0 || index >= scenes.Count) { LogUnknown(what ?? index.ToString()); return; }
            foreach (var g in RootObjects().ToArray())
                if (g.sceneHandle != Scene.DontDestroyHandle) DestroyNow(g);
            int handle = ++nextHandle;
            handleToIndex[handle] = index;
            activeHandle = CurrentSceneHandle = handle;
            Time.timeSinceLevelLoad = 0;
            Build(scenes[index].build);
            SceneManager.RaiseLoaded(new Scene(handle), LoadSceneMode.Single);
        }

        static void RunSceneLoads()
        {
            foreach (var pair in asyncLoads.ToArray())
            {
                var op = pair.Key;
                float need = scenes[pair.Value].loadSeconds, elapsed = Time.unscaledTime - op.startTime;
                op.progress = need <= 0 ? 0.9f : Mathf.Min(0.9f, 0.9f * elapsed / need);
                if (elapsed >= need && op.allowSceneActivation)
                {
                    asyncLoads.Remove(pair);
                    LoadNow(pair.Value);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
        }

        // ---- the frame ----
        static readonly List<Action> nextFrame = new List<Action>();

        // Runs the action at the start of the next frame, as an outside service answering later would.
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        public static void Frame()
        {
            FrameCount++;
            // The clock moves by the fixed FrameStep each frame, not by measured real time as in
            // Unity, so a run of frames gives the same times on every run.
            Time.Advance(FrameStep);
            Input.BeginFrame();
            var answers = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var a in answers)
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            List<MonoBehaviour> list;
            for (int pass = 0; pass < 10; pass++)
            {
                var toStart = components.OfType<MonoBehaviour>().Where(m => m.running && !m.started).ToList();
                if (toStart.Count == 0) break;
                foreach (var mb in toStart)
                    if (mb.running && !mb.started) { mb.started = true; CallMessage(mb, "Start"); }
            }
            list = components.OfType<MonoBehaviour>().Where(m => m.started).ToList();
            SendMouseDown();
            // As Unity's behaviour lists: one enabled during a pass joins the next pass, not this one.
            foreach (var mb in Running(list)) if (mb.running) CallMessage(mb, "FixedUpdate");
            // FixedUpdate and the 2-D physics step run exactly once per frame, with the frame's
            // deltaTime. Unity runs them on the fixed timestep instead, zero or more times per
            // frame.
            Physics2D.Simulate(Time.deltaTime);
            foreach (var mb in Running(list)) if (mb.running) CallMessage(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (var c in components.ToArray())
                if (!c.destroyed && c.go.activeInHierarchy && !(c is Behaviour b && !b.enabled)) c.EngineTick(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var mb in Running(list)) if (mb.running) CallMessage(mb, "LateUpdate");
            Render(list);
            RunCoroutines(true);
            // Pending destroys happen here, after OnRenderObject, OnGUI and end-of-frame
            // coroutines. Unity destroys after the Update loop and before rendering, so here an
            // object destroyed during Update still gets its render-step messages in that frame.
            RunDestroys();
            RunSceneLoads();
        }

        static List<MonoBehaviour> Running(List<MonoBehaviour> list) { return list.Where(m => m.running).ToList(); }

        // OnMouseDown goes to the object whose 2-D collider is under the mouse when the left button goes down.
        static void SendMouseDown()
        {
            if (!Input.GetMouseButtonDown(0)) return;
            var cam = Camera.main;
            if (cam == null) return;
            var p = MousePosition;
            var hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(new Vector3(p.x, p.y, -cam.transform.position.z)));
            if (hit != null) hit.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        }

        // After LateUpdate: the canvases rebuild their dirty graphics, cameras render (OnRenderObject), then OnGUI.
        static void Render(List<MonoBehaviour> list)
        {
            foreach (var c in components.ToArray())
                if (c is UI.Graphic g && !g.destroyed && g.isActiveAndEnabled) g.Rebuild();
            // OnRenderObject is sent once per frame to every running behaviour, whether or not
            // there is any camera. Unity sends it after each camera renders.
            foreach (var mb in list) if (mb.running) CallMessage(mb, "OnRenderObject");
            GUI.drawn.Clear();
            // OnGUI is called once per frame with no input or layout events. Unity calls it
            // several times a frame, once per GUI event.
            foreach (var mb in list) if (mb.running) CallMessage(mb, "OnGUI");
        }

        // Host side: the textures OnGUI drew in the last frame, and the vertices a UI graphic was last built with.
        public static IReadOnlyList<KeyValuePair<Rect, Texture>> GuiTextures { get { return GUI.drawn; } }
        public static Vector3[] CanvasVertices(UI.Graphic graphic) { return graphic.canvasMesh.vertices; }

        public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }
        public static void Seconds(float seconds) { Frames(Mathf.CeilToInt(seconds / FrameStep - 1e-4f)); }

        // Clears every object, scene, timer and setting of the stand-in, for a fresh start (tests).
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); components.Clear(); coroutines.Clear(); invocations.Clear(); toDestroy.Clear(); nextFrame.Clear();
            scenes.Clear(); handleToIndex.Clear(); asyncLoads.Clear(); deferred.Clear();
            pendingLoad = -1; deferDepth = 0;
            activeHandle = CurrentSceneHandle = ++nextHandle;
            HeldKeys.Clear(); HeldMouseButtons.Clear(); Axes.Clear();
            QuitRequested = false;
            FrameCount = 0;
            Time.ResetClock();
            Screen.Reset();
            Input.BeginFrame(); Input.BeginFrame();
            Physics2D.ResetState();
            GUI.drawn.Clear();
        }
    }
}
