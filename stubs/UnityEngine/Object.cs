// Stand-in of the Unity engine: objects, game objects, components, behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Every Object takes an id from one shared counter and counts as null once destroyed is set, both
/// for == and for the bool conversion. A GameObject adds itself to Engine.objects when built; if it
/// is built with a transform, that transform becomes its first component. Searches through children
/// walk the Transform children. Component forwards name, tag and lookups to its GameObject.
/// Behaviour sends OnEnable or OnDisable through Engine only when awoken, not a prefab, and active
/// in the hierarchy. MonoBehaviour queues invokes and coroutines in Engine lists, and stopping a
/// coroutine only marks it done.
/// </summary>
public class UnityException : Exception { public UnityException(string m) : base(m) { } }

public class Object
{
    static int nextId;
    internal int id = ++nextId;
    internal bool destroyed;
    string objName = "";
    public virtual string name { get { return objName; } set { objName = value; } }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
    public override int GetHashCode() => id;
    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
        if (an || bn) return an && bn;
        return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    internal Object RawClone() { var o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }
    public static void Destroy(Object obj) => Engine.Destroy(obj);
    public static Object FindObjectOfType(Type type)
    {
        foreach (var go in Engine.SceneObjects(true))
            foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
        return null;
    }
    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        var l = new List<T>();
        foreach (var go in Engine.SceneObjects(true)) foreach (var c in go.components) if (c is T t) l.Add(t);
        return l.ToArray();
    }
}

public sealed class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool activeSelfValue = true, isPrefab;
    Transform tr;
    public string tag = "Untagged";
    public int layer;
    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, true) { }
    internal GameObject(string name, bool withTransform)
    {
        this.name = name;
        Engine.objects.Add(this);
        if (withTransform) { tr = new Transform(); tr.go = this; components.Add(tr); }
    }
    internal void SetTransform(Transform t) { tr = t; }
    public Transform transform => tr;
    public GameObject gameObject => this;
    public bool activeSelf => activeSelfValue;
    public bool activeInHierarchy => activeSelfValue && (tr.parent == null || tr.parent.go.activeInHierarchy);
    public void SetActive(bool value)
    {
        if (value == activeSelfValue) return;
        Engine.ChangeActivity(this, () => activeSelfValue = value);
    }

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            var req = rc.m_Type0;
            if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
        }
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        return c;
    }
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component GetComponent(Type type)
    {
        foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
        return null;
    }
    public T GetComponent<T>() { foreach (var c in components) if (!c.destroyed && c is T t) return t; return default(T); }
    public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (!c.destroyed && c is T t) l.Add(t); return l.ToArray(); }
    public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
    public T GetComponentInChildren<T>(bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy) return default(T);
        var t = GetComponent<T>();
        if (t != null) return t;
        foreach (var ch in tr.children) { t = ch.go.GetComponentInChildren<T>(includeInactive); if (t != null) return t; }
        return default(T);
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var l = new List<T>();
        void Walk(GameObject g) { if (!includeInactive && !g.activeInHierarchy) return; l.AddRange(g.GetComponents<T>()); foreach (var ch in g.tr.children) Walk(ch.go); }
        Walk(this);
        return l.ToArray();
    }
    public void SendMessage(string methodName) => SendMessage(methodName, Engine.NoArg);
    public void SendMessage(string methodName, object value)
    {
        bool got = activeInHierarchy && !destroyed && Engine.Broadcast(this, methodName, value);
        if (!got) Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
    }

    public static GameObject Find(string name)
    {
        if (name == null) return null;
        bool rooted = name.StartsWith("/");
        string path = name.TrimStart('/');
        int slash = path.IndexOf('/');
        string first = slash < 0 ? path : path.Substring(0, slash);
        foreach (var go in Engine.SceneObjects(true))
        {
            if (slash < 0) { if (go.name == first) return go; continue; }
            if (rooted && go.tr.parent != null || go.name != first) continue;
            var t = go.tr.Find(path.Substring(slash + 1));
            if (t != null && t.go.activeInHierarchy) return t.go;
        }
        return null;
    }
    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    public static GameObject FindGameObjectWithTag(string tag)
    {
        // A tag that is not defined gives null here, unlike Unity, which throws a UnityException.
        foreach (var go in Engine.SceneObjects(true)) if (go.tag == tag) return go;
        return null;
    }
    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        var l = new List<GameObject>();
        foreach (var go in Engine.SceneObjects(true)) if (go.tag == tag) l.Add(go);
        return l.ToArray();
    }
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken, started, live;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get { return go.name; } set { go.name = value; } }
    public string tag { get { return go.tag; } set { go.tag = value; } }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public void SendMessage(string methodName) => go.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    internal virtual void OnCloned(Component original) { }
}

public class Behaviour : Component
{
    bool en = true;
    public bool enabled
    {
        get { return en; }
        set
        {
            if (en == value) return;
            en = value;
            if (!awoken || destroyed || go.isPrefab || !go.activeInHierarchy) return;
            if (value && !live) { live = true; Engine.Message(this, "OnEnable"); }
            else if (!value && live) { live = false; Engine.Message(this, "OnDisable"); }
        }
    }
}

public class MonoBehaviour : Behaviour
{
    public static void print(object message) => Debug.Log(message);
    public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, due = Engine.time + time }); }
    public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines) if (c.owner == (object)this && c.routine == routine) c.done = true; }
    public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if (c.owner == (object)this) c.done = true; }
}

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal object waitFor;
    internal int yieldFrame;
    internal double waitUntil;
}
public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitUntil
{
    internal Func<bool> predicate;
    public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    /// <summary>
    /// Only one required type is held here, while Unity's RequireComponent can also take a second
    /// and a third type.
    /// </summary>
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
/// <summary>
/// The header text is dropped here, while Unity keeps it in a readonly field.
/// </summary>
public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
/// <summary>
/// The min and max are dropped here, while Unity keeps them in readonly fields.
/// </summary>
public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
