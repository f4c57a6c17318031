// Plain stand-in for the Unity engine (Unity is not rebuilt): the object tree, components and their
// lifecycle, coroutines, Invoke and Destroy, run by a frame loop (Engine.Frame) that the player drives.
// Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la || !lb) return la == lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !Alive(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return Alive(this) ? name + " (" + GetType().FullName + ")" : "null"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.ScheduleDestroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        /// <summary>
        /// Here the rotation argument is ignored and the copy is cast to GameObject, so a component
        /// given as original fails. Unity applies the rotation and also accepts components.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T t = (T)Engine.Clone(original, null);
            ((GameObject)(Object)t).transform.position = position;
            return t;
        }
        /// <summary>
        /// instantiateInWorldSpace is ignored: the copy keeps the original's local position under
        /// the new parent. Unity keeps the world position when the flag is true.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)Engine.Clone(original, parent); }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
        public override string name { get { return m_GameObject == null ? base.name : m_GameObject.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal virtual Component CloneTo(GameObject target)
        {
            Component c = (Component)MemberwiseClone();
            c.m_GameObject = target;
            c.OnCloned();
            return c;
        }
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal Func<bool> waitUntil;
        internal bool done;
        internal int yieldedAt = -1;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        internal override Component CloneTo(GameObject target)
        {
            MonoBehaviour m = (MonoBehaviour)base.CloneTo(target);
            m.m_Awoken = m.m_Started = false;
            return m;
        }
    }

    /// <summary>The frame loop: what Unity's player does every frame. The start program drives it.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static int pendingRequests;
        public static int FrameCount;
        /// <summary>Seconds of game time each frame lasts.</summary>
        public static float FrameTime = 0.05f;
        /// <summary>While a scene is being built, Awake waits until all its scripts are attached.</summary>
        public static bool DeferAwake;
        public static void AwakeAll() { foreach (GameObject r in Roots) r.AwakeAll(); }

        public static IEnumerable<GameObject> Roots { get { return roots.Where(Object.Alive).ToList(); } }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject r in roots.ToList())
                foreach (GameObject g in r.Descendants()) yield return g;
        }

        /// <summary>Whether web requests are still on their way.</summary>
        public static bool Busy { get { return System.Threading.Volatile.Read(ref pendingRequests) > 0; } }

        /// <summary>One frame: Start, Update, coroutines, Invoke, deferred Destroy.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            FrameCount++;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is MonoBehaviour m && Object.Alive(m) && m.enabled) live.Add(m);
            foreach (MonoBehaviour m in live)
            {
                if (!Object.Alive(m) || !m.gameObject.activeInHierarchy) continue;
                if (!m.m_Awoken) Awake(m);
                if (!m.m_Started) { m.m_Started = true; Call(m, "Start"); }
            }
            // Only Update is sent each frame in this stub. LateUpdate and FixedUpdate, which Unity
            // also sends, are never called.
            foreach (MonoBehaviour m in live)
                if (Object.Alive(m) && m.enabled && m.gameObject.activeInHierarchy && m.m_Started) Call(m, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.yieldedAt == FrameCount) continue;   // as in Unity, a yield resumes on a later frame
                if (!Object.Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                bool ready;
                try { ready = co.waitUntil == null || co.waitUntil(); }
                catch (Exception e) { Debug.LogException(e); ready = true; }
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(inv);
                if (Object.Alive(inv.owner)) Call(inv.owner, inv.method);
            }
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
            PlayerPrefs.Save();
        }

        internal static void Awake(MonoBehaviour m)
        {
            m.m_Awoken = true;
            Call(m, "Awake");
        }

        /// <summary>Calls the most-derived method of that name, as Unity sends its messages.</summary>
        public static void Call(MonoBehaviour m, string method)
        {
            for (Type t = m.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 0);
                if (mi == null) continue;
                try { mi.Invoke(m, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.waitUntil = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            co.yieldedAt = FrameCount;
            object y = co.routine.Current;
            if (y is WaitForSeconds w) { float at = Time.time + w.seconds; co.waitUntil = () => Time.time + 1e-4f >= at; }
            else if (y is WWW www) co.waitUntil = () => www.isDone;
            else if (y is AsyncOperation op) co.waitUntil = () => op.isDone;
            else { int frame = FrameCount; co.waitUntil = () => FrameCount > frame; }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            GameObject go = obj as GameObject;
            if (go == null) { obj.m_Destroyed = true; return; }   // a texture: only itself
            // Objects are only marked dead and no OnDestroy message is sent, unlike Unity, which
            // calls OnDestroy on each destroyed script.
            foreach (GameObject g in go.Descendants().Reverse().ToList())
            {
                foreach (Component c in g.components) c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>Destroys the scene's objects, as a scene load does.</summary>
        public static void ClearScene()
        {
            foreach (GameObject r in roots.ToList()) DestroyNow(r);
            invokes.RemoveAll(i => !Object.Alive(i.owner));
            destroys.Clear();
            coroutines.RemoveAll(c => !Object.Alive(c.owner));
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) { GameObject g = CloneTree(go, parent, go.name + "(Clone)"); g.m_Instantiated = true; return g; }
            Component c = (Component)original;
            GameObject copy = CloneTree(c.gameObject, parent, c.gameObject.name + "(Clone)");
            copy.m_Instantiated = true;
            int index = c.gameObject.components.IndexOf(c);
            return copy.components[index];
        }

        /// <summary>As Unity does, the copies' script fields that pointed inside the original tree point at the copies.</summary>
        static void Remap(GameObject src, GameObject copy)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<GameObject> a = src.Descendants().ToList(), b = copy.Descendants().ToList();
            for (int i = 0; i < a.Count; i++)
            {
                map[a[i]] = b[i];
                for (int k = 0; k < a[i].components.Count; k++) map[a[i].components[k]] = b[i].components[k];
            }
            foreach (MonoBehaviour m in b.SelectMany(g => g.components).OfType<MonoBehaviour>())
                for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(m) is object v && map.TryGetValue(v, out object to)) f.SetValue(m, to);
        }

        static GameObject CloneTree(GameObject src, Transform parent, string name)
        {
            GameObject copy = CloneTreeOnly(src, parent, name);
            Remap(src, copy);
            // A copy made under a parent gets no Awake here. Its enabled scripts wake in the next
            // Frame instead of inside Instantiate, as they would in Unity.
            if (copy.activeInHierarchy && parent == null) copy.AwakeAll();
            return copy;
        }

        static GameObject CloneTreeOnly(GameObject src, Transform parent, string name)
        {
            GameObject copy = new GameObject(name, parent, src.activeSelf);
            copy.tag = src.tag; copy.layer = src.layer;
            copy.transform.CopyFrom(src.transform);
            foreach (Component c in src.components)
                if (!(c is Transform)) copy.components.Add(c.CloneTo(copy));
            foreach (Transform child in src.transform.children.ToList())
                CloneTreeOnly(child.gameObject, copy.transform, child.gameObject.name);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, m_Instantiated;
        readonly RectTransform m_Transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, null, true) { }
        internal GameObject(string name, Transform parent, bool active)
        {
            this.name = name;
            m_Active = active;
            // Every GameObject gets a RectTransform in this stub, while Unity gives a plain
            // Transform to objects outside the UI.
            m_Transform = new RectTransform { m_GameObject = this };
            components.Add(m_Transform);
            if (parent == null) Engine.roots.Add(this);
            else m_Transform.SetParent(parent, false);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && !m_Destroyed && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_Active = value;
            // Only Awake is sent when an object becomes active. OnEnable and OnDisable, which
            // Unity sends on activation changes, are never called here.
            if (!was && activeInHierarchy) AwakeAll();
        }

        internal void AwakeAll()
        {
            foreach (GameObject g in Descendants().ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                        if (c is MonoBehaviour m && Alive(m) && !m.m_Awoken) Engine.Awake(m);
        }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (Transform c in m_Transform.children.ToList())
                foreach (GameObject g in c.gameObject.Descendants()) yield return g;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy && !Engine.DeferAwake) Engine.Awake(m);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && Alive(c)) return c;
            return null;
        }

        /// <summary>Engine components (Text, Button, Image ...) that the scene would hold are added when asked for;
        /// the game's own scripts are found only where they were attached.</summary>
        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
                c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }
        public T[] GetComponents<T>() { return components.Where(c => c is T && Alive(c)).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Descendants())
                if (g.activeInHierarchy) { Component c = g.FindComponent(typeof(T)); if (c != null) return (T)(object)c; }
            // When no active object in the tree holds one, GetComponent on this object decides. An
            // inactive self may then answer, or an engine type is added, where Unity gives null.
            return GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>()
        {
            return Descendants().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// There is no list of defined tags here, so an unknown tag gives an empty array, whereas
        /// Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        /// <summary>
        /// "A/B/C" resolves as a path (from a root, else below any object), a plain name anywhere; active objects only.
        /// Scenes are not written: where the loaded scene holds no such object, it is created (with its parents) in its place.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            List<GameObject> all = Engine.AllObjects().ToList();
            GameObject found = all.FirstOrDefault(g => g.transform.parent == null && g.activeInHierarchy && Matches(g, parts))
                ?? all.FirstOrDefault(g => g.activeInHierarchy && Matches(g, parts));
            if (found != null) return found;
            if (all.Any(g => Matches(g, parts))) return null;   // 场景里有，但未激活
            // 最长的已有前缀之下补建
            for (int n = parts.Length - 1; n >= 1; n--)
            {
                string[] prefix = parts.Take(n).ToArray();
                GameObject p = all.FirstOrDefault(g => g.transform.parent == null && Matches(g, prefix)) ?? all.FirstOrDefault(g => Matches(g, prefix));
                if (p != null) return p.activeInHierarchy ? p.transform.Create(parts.Skip(n)).gameObject : null;
            }
            GameObject root = new GameObject(parts[0]);
            return parts.Length == 1 ? root : root.transform.Create(parts.Skip(1)).gameObject;
        }

        static bool Matches(GameObject g, string[] parts)
        {
            Transform t = g.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i]) return false;
                t = t.parent;
            }
            return true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null) m_Parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            m_Parent = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return children.Count(c => Alive(c)); } }
        public Transform GetChild(int index) { return children.Where(c => Alive(c)).ElementAt(index); }

        public Vector3 position
        {
            // World position is the sum of local positions up the parent chain, and parent scale
            // and rotation are not applied, unlike Unity.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        List<Transform> Siblings { get { return m_Parent != null ? m_Parent.children : Engine.roots.Select(r => r.transform).ToList(); } }
        public int GetSiblingIndex() { return Siblings.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object's order is left unchanged here, while Unity also reorders root objects
            // within the scene.
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(Math.Max(0, Math.Min(index, m_Parent.children.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        /// <summary>
        /// Both rotation calls have empty bodies and change nothing, whereas Unity rotates the
        /// transform.
        /// </summary>
        public void Rotate(Vector3 eulers) { }
        public void RotateAround(Vector3 point, Vector3 axis, float angle) { }

        /// <summary>Child by name or "a/b" path, inactive ones too; created in place of the scene when missing.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            string[] parts = n.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                Transform next = t.children.FirstOrDefault(c => Alive(c) && c.gameObject.name == parts[i]);
                // Unity answers null: an instantiated object (no part of the scene) that stands elsewhere is not created here
                if (next == null && Engine.AllObjects().Any(g => g.m_Instantiated && g.name == parts[parts.Length - 1])) return null;
                if (next == null) return t.Create(parts.Skip(i));
                t = next;
            }
            return t;
        }

        internal Transform Create(IEnumerable<string> path)
        {
            Transform t = this;
            foreach (string p in path) t = new GameObject(p, t, true).transform;
            return t;
        }

        internal void CopyFrom(Transform src) { localPosition = src.localPosition; localScale = src.localScale; }

        public IEnumerator GetEnumerator() { return children.Where(c => Alive(c)).ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
        /// <summary>
        /// This is taken to equal localPosition whatever the anchors and pivot, while in Unity it
        /// is measured from the anchor reference point.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }
}
