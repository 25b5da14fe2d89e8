// Stand-in for the Unity engine's GameObject: plain, only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for a scene object that owns a component list whose first entry is always its
    /// transform, which AddComponent swaps for a RectTransform when one is requested. Each new
    /// object and component is registered with EngineHost, and each added component gets serialized
    /// defaults filled in and is refreshed. Component lookups skip destroyed components, and child
    /// searches walk the transform tree, dropping inactive branches unless asked not to.
    /// SendMessage, SendMessageUpwards and BroadcastMessage build a list of objects and hand it to
    /// EngineHost.Send.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int sceneHandle;
        bool selfActive = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneHandle = EngineHost.CurrentSceneHandle;
            EngineHost.Register(this);
            var t = new Transform();
            t.go = this;
            this.components.Add(t);
            EngineHost.Register(t);
            foreach (var c in components) AddComponent(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        internal bool IsAsset { get { return transform.root.gameObject.sceneHandle == Scene.AssetHandle; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && selfActive && !IsAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            EngineHost.RefreshTree(this);
        }

        /// <summary>
        /// A tag that is not defined in the project simply compares false here, whereas Unity
        /// reports it as an error.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // A required type that is not a component (the joystick asset names Rect) is passed over.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && typeof(Component).IsAssignableFrom(need) && GetComponent(need) == null) AddComponent(need);
            if (type == typeof(RectTransform) && !(components[0] is RectTransform)) return ToRectTransform();
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            EngineHost.FillSerializedDefaults(c);
            components.Add(c);
            EngineHost.Register(c);
            EngineHost.Refresh(c);
            return c;
        }

        RectTransform ToRectTransform()
        {
            var old = transform;
            var rt = new RectTransform { go = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (var child in old.children) { child.parentTransform = rt; rt.children.Add(child); }
            components[0] = rt;
            old.destroyed = true;
            EngineHost.Register(rt);
            return rt;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var res = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) res.Add(t);
            return res.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var res = new List<T>();
            Collect(this, includeInactive, res);
            return res.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> res)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            res.AddRange(g.GetComponents<T>());
            foreach (var child in g.transform.children.ToArray()) Collect(child.gameObject, includeInactive, res);
        }
        public T GetComponentInParent<T>()
        {
            // This stub checks inactive parents too, whereas Unity's GetComponentInParent without
            // includeInactive skips components on inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && !o)) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            EngineHost.Send(new[] { this }, methodName, value, options);
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var list = new List<GameObject>();
            for (var t = transform; t != null; t = t.parent) list.Add(t.gameObject);
            EngineHost.Send(list, methodName, value, options);
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var list = new List<GameObject>();
            foreach (var t in GetComponentsInChildren<Transform>(false)) list.Add(t.gameObject);
            EngineHost.Send(list, methodName, parameter, options);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                // As in Unity: a path that starts with '/' starts at a root object, any other anywhere.
                var trimmed = name.TrimStart('/');
                var first = trimmed.Split('/')[0];
                foreach (var start in name.StartsWith("/") ? EngineHost.RootObjects() : EngineHost.LiveObjects())
                    if (start.name == first && start.activeInHierarchy)
                    {
                        if (first == trimmed) return start;
                        var t = start.transform.Find(trimmed.Substring(first.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in EngineHost.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
