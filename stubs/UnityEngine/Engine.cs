// Stand-in of the Unity engine: the frame loop, messages, invokes, coroutines, cloning and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine;

public static class Engine
{
    internal static readonly object NoArg = new object();
    internal static List<GameObject> objects = new List<GameObject>();
    internal static double time, fixedAcc;
    internal static int frame;
    public static string[] Scenes = new string[0];
    public static Action<string> SceneLoader;
    internal static int activeIndex = -1;
    static string activeName = "";
    static object loadRequest;
    public static string ActiveScene => activeName;

    internal class PendingInvoke { public MonoBehaviour owner; public string method; public double due; }
    internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    static List<Object> destroys = new List<Object>();
    const double Eps = 1e-6;

    public static void Run(float seconds)
    {
        int n = (int)Math.Ceiling(seconds / 0.02 - 1e-6);
        for (int i = 0; i < n; i++) Step();
    }

    public static void Step()
    {
        frame++;
        float dt = 0.02f * Time.timeScale;
        time += dt;
        Time.deltaTime = dt;
        AwakePass();
        foreach (var b in Behaviours())
            if (!b.started && b.awoken && b.enabled && !b.destroyed && b.go.activeInHierarchy) { b.started = true; Message(b, "Start"); }
        fixedAcc += dt;
        // The fixed step is the float 0.02 that frames add, so at timeScale 1 it runs every frame.
        while (fixedAcc >= 0.02f - Eps)
        {
            fixedAcc -= 0.02f;
            Time.deltaTime = 0.02f;
            Pass("FixedUpdate");
            Physics.Simulate();
            Time.deltaTime = dt;
        }
        Pass("Update");
        foreach (var b in Behaviours()) if (b is NavMeshAgent a && a.enabled && a.go.activeInHierarchy && !a.destroyed) a.Tick(dt);
        InvokePass();
        CoroutinePass();
        Pass("LateUpdate");
        // Animators advance here after LateUpdate, and then every component gets OnAnimatorIK with
        // layer 0. Unity runs its animation update before LateUpdate and calls OnAnimatorIK only
        // for layers with IK Pass on.
        foreach (var b in Behaviours())
            if (b is Animator an && an.enabled && an.go.activeInHierarchy && !an.destroyed) an.Advance(dt);
        foreach (var b in Behaviours())
            if (b is Animator an && an.enabled && an.go.activeInHierarchy && !an.destroyed) Broadcast(an.go, "OnAnimatorIK", 0);
        DestroyPass();
        Input.EndFrame();
        if (loadRequest != null) DoLoad();
    }

    internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
    {
        for (int i = 0; i < objects.Count; i++)
        {
            var go = objects[i];
            if (!go.isPrefab && !go.destroyed && (!activeOnly || go.activeInHierarchy)) yield return go;
        }
    }

    static List<Behaviour> Behaviours()
    {
        var l = new List<Behaviour>();
        foreach (var go in SceneObjects(true)) foreach (var c in go.components) if (c is Behaviour b) l.Add(b);
        return l;
    }

    static void AwakePass()
    {
        bool any = true;
        while (any)
        {
            any = false;
            foreach (var go in new List<GameObject>(SceneObjects(true)))
                foreach (var c in go.components.ToArray())
                {
                    if (c.awoken || c.destroyed || !go.activeInHierarchy || go.isPrefab) continue;
                    c.awoken = any = true;
                    Message(c, "Awake");
                    if (c is Behaviour b && b.enabled && !b.live && !b.destroyed && go.activeInHierarchy) { b.live = true; Message(b, "OnEnable"); }
                }
        }
    }

    static void Pass(string name)
    {
        foreach (var b in Behaviours())
            if (b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy) Message(b, name);
    }

    static void InvokePass()
    {
        var due = invokes.FindAll(i => i.due <= time + Eps);
        due.Sort((a, b) => a.due.CompareTo(b.due));
        foreach (var inv in due)
        {
            if (!invokes.Contains(inv)) continue;
            invokes.Remove(inv);
            if (!inv.owner) continue;
            if (FindMethod(inv.owner.GetType(), inv.method, NoArg) == null)
                Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            else Message(inv.owner, inv.method);
        }
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine == null) { Debug.LogError("routine is null"); return null; }
        if (!owner.go.activeInHierarchy || owner.go.isPrefab || owner.destroyed)
        {
            Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = owner, routine = routine };
        coroutines.Add(c);
        Advance(c);
        return c;
    }

    static void Advance(Coroutine c)
    {
        bool more;
        try { more = c.routine.MoveNext(); }
        catch (Exception e) { LogScriptException(e); more = false; }
        if (!more || c.done) { c.done = true; return; }
        object y = c.routine.Current;
        c.yieldFrame = frame;
        c.waitFor = y;
        if (y is WaitForSeconds w) c.waitUntil = time + w.seconds;
    }

    static void CoroutinePass()
    {
        foreach (var c in coroutines.ToArray())
        {
            if (c.done) continue;
            if (!c.owner) { c.done = true; continue; }
            if (frame <= c.yieldFrame) continue;
            bool ready;
            try
            {
                // Any yield other than WaitForSeconds or WaitUntil resumes on the next frame here.
                // That includes WaitForFixedUpdate, WaitForEndOfFrame and a nested coroutine, for
                // which Unity waits for that step or for the nested coroutine to end.
                ready = c.waitFor is WaitForSeconds ? time >= c.waitUntil - Eps
                    : c.waitFor is WaitUntil wu ? wu.predicate()
                    : true;
            }
            catch (Exception e) { LogScriptException(e); c.done = true; continue; }
            if (ready) Advance(c);
        }
        coroutines.RemoveAll(c => c.done);
    }

    internal static void StopCoroutines(MonoBehaviour owner) { foreach (var c in coroutines) if (c.owner == (object)owner) c.done = true; }

    // Messages
    static Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();

    internal static MethodInfo FindMethod(Type type, string name, object arg)
    {
        Type argType = arg == NoArg ? null : arg == null ? typeof(void) : arg.GetType();
        var key = (type, name, argType);
        if (methodCache.TryGetValue(key, out var found)) return found;
        for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
        {
            MethodInfo zero = null, one = null;
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                var ps = m.GetParameters();
                if (ps.Length == 0) zero = m;
                else if (ps.Length == 1 && argType != null && (argType == typeof(void) ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))) one = m;
            }
            found = one ?? zero;
        }
        methodCache[key] = found;
        return found;
    }

    internal static bool Message(Component c, string name) => Message(c, name, NoArg);
    internal static bool Message(Component c, string name, object arg)
    {
        if (!(c is MonoBehaviour)) return false;
        var m = FindMethod(c.GetType(), name, arg);
        if (m == null) return false;
        try
        {
            object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg == NoArg ? null : arg });
            if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
        }
        catch (Exception e) { LogScriptException(e); }
        return true;
    }

    internal static void LogScriptException(Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
        Debug.LogException(e);
    }

    internal static bool Broadcast(GameObject go, string name, object arg)
    {
        bool any = false;
        foreach (var c in go.components.ToArray()) if (!c.destroyed && Message(c, name, arg)) any = true;
        return any;
    }

    // Activity changes
    static void Hierarchy(GameObject go, List<GameObject> into)
    {
        into.Add(go);
        foreach (var ch in go.transform.children) Hierarchy(ch.go, into);
    }

    internal static void ChangeActivity(GameObject root, Action change)
    {
        var all = new List<GameObject>();
        Hierarchy(root, all);
        var before = all.ConvertAll(g => g.activeInHierarchy);
        change();
        if (root.isPrefab || root.destroyed) return;
        for (int i = 0; i < all.Count; i++)
        {
            var go = all[i];
            bool now = go.activeInHierarchy;
            if (now == before[i]) continue;
            foreach (var c in go.components.ToArray())
            {
                if (!now && c is MonoBehaviour mb) StopCoroutines(mb);
                if (!(c is Behaviour b) || c.destroyed || !c.awoken) continue;
                if (!now) { if (b.live) { b.live = false; Message(b, "OnDisable"); } }
                else if (b.enabled && !b.live && go.activeInHierarchy) { b.live = true; Message(b, "OnEnable"); }
            }
        }
    }

    // Destroy
    internal static void Destroy(Object obj)
    {
        if (obj) destroys.Add(obj);
    }

    static void DestroyPass()
    {
        var due = destroys.ToArray();
        destroys.Clear();
        foreach (var d in due) DestroyNow(d, true);
    }

    static void DestroyNow(Object obj, bool messages)
    {
        if (!obj) return;
        if (obj is GameObject go)
        {
            var all = new List<GameObject>();
            Hierarchy(go, all);
            if (messages)
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.live) { b.live = false; Message(b, "OnDisable"); }
                        if (c.awoken && !c.destroyed) Message(c, "OnDestroy");
                    }
            go.transform.DetachRaw();
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) Forget(c);
                objects.Remove(g);
            }
        }
        else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
        else if (obj is Component c)
        {
            if (messages && c is Behaviour b && b.live) { b.live = false; Message(b, "OnDisable"); }
            if (messages && c.awoken) Message(c, "OnDestroy");
            c.go.components.Remove(c);
            Forget(c);
        }
        else obj.destroyed = true;
    }

    static void Forget(Component c)
    {
        c.destroyed = true;
        if (c is MonoBehaviour mb) { StopCoroutines(mb); invokes.RemoveAll(i => i.owner == (object)mb); }
    }

    // Host
    public static void Clear()
    {
        foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
        objects.Clear();
        invokes.Clear();
        coroutines.Clear();
        destroys.Clear();
        loadRequest = null;
        time = fixedAcc = 0;
        frame = 0;
        Time.timeScale = 1f;
        Time.deltaTime = 0.02f;
        Input.Reset();
        Screen.width = 1280; Screen.height = 720;
        Gizmos.Reset();
        RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        Handheld.vibrateCount = 0;
        Physics.contacts.Clear();
        activeIndex = -1;
        activeName = "";
    }

    public static GameObject Prefab(GameObject go)
    {
        if (go.transform.parent != null) go.transform.DetachRaw();
        var all = new List<GameObject>();
        Hierarchy(go, all);
        foreach (var g in all) g.isPrefab = true;
        return go;
    }

    internal static void RequestLoad(object scene) { loadRequest = scene; }

    static void DoLoad()
    {
        object req = loadRequest;
        loadRequest = null;
        int index = req is int i ? i : Array.IndexOf(Scenes, (string)req);
        if (index < 0 || index >= Scenes.Length)
        {
            Debug.LogError("Scene '" + req + "' couldn't be loaded because it has not been added to the build settings.");
            return;
        }
        // Scene objects are dropped on load without OnDisable or OnDestroy, while Unity sends both
        // when it unloads a scene.
        foreach (var go in objects.ToArray())
            if (!go.isPrefab) { go.destroyed = true; foreach (var c in go.components) Forget(c); objects.Remove(go); }
        destroys.Clear();
        Physics.contacts.Clear();
        activeIndex = index;
        activeName = Scenes[index];
        SceneLoader?.Invoke(activeName);
    }

    // Instantiate
    internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original is GameObject g ? g : original is Component comp ? comp.go : null;
        if (src == null) return original.RawClone();
        var map = new Dictionary<Object, Object>();
        var pairs = new List<KeyValuePair<Component, Component>>();
        GameObject CloneGo(GameObject s, Transform parent)
        {
            var n = new GameObject(s.name, false) { tag = s.tag, layer = s.layer };
            n.activeSelfValue = s.activeSelfValue;
            map[s] = n;
            foreach (var c in s.components)
            {
                if (c.destroyed) continue;
                var cc = (Component)c.RawClone();
                // The copy gets Awake and OnEnable only in the next frame's AwakePass, while Unity
                // calls them inside Instantiate when the copy is active.
                cc.go = n; cc.awoken = cc.started = cc.live = false;
                n.components.Add(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
                if (cc is Transform t) { n.SetTransform(t); t.children = new List<Transform>(); t.parentT = parent; if (parent != null) parent.children.Add(t); }
            }
            foreach (var ch in s.transform.children) CloneGo(ch.go, n.transform);
            return n;
        }
        var st = src.transform;
        Vector3 p = pos ?? st.position;
        Quaternion r = rot ?? st.rotation;
        var root = CloneGo(src, null);
        root.name = src.name + "(Clone)";
        root.transform.localPosition = p;
        root.transform.localRotation = r;
        foreach (var kv in pairs)
        {
            kv.Value.OnCloned(kv.Key);
            if (kv.Value is Transform) continue;
            for (var t = kv.Value.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(kv.Value, Remap(f.GetValue(kv.Value), map));
        }
        return map[original is GameObject ? src : original];
    }

    static object Remap(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out var r) ? r : v;
        if (v is Array a)
        {
            var copy = (Array)a.Clone();
            if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var re)) copy.SetValue(re, i);
            return copy;
        }
        if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var copy = (IList)Activator.CreateInstance(v.GetType());
            foreach (var e in l) copy.Add(e is Object eo && map.TryGetValue(eo, out var re) ? re : e);
            return copy;
        }
        return v;
    }
}

public static class Time
{
    public static float timeScale = 1f;
    /// <summary>
    /// Every frame here lasts exactly 0.02 seconds times timeScale, while in Unity deltaTime is the
    /// measured length of the last frame.
    /// </summary>
    public static float deltaTime { get; internal set; } = 0.02f;
    public static float time => (float)Engine.time;
}

public enum LogType { Error, Warning, Log, Exception }

public static class Debug
{
    /// <summary>
    /// Log, LogWarning and LogError hand logMessageReceived an empty stack trace, while Unity
    /// passes the calling script's trace under its default settings.
    /// </summary>
    static void Emit(string msg, string trace, LogType type)
    {
        Console.WriteLine(type == LogType.Log ? msg : type + ": " + msg);
        Application.Raise(msg, trace, type);
    }
    public static void Log(object message) => Emit(message == null ? "Null" : message.ToString(), "", LogType.Log);
    public static void LogWarning(object message) => Emit(message == null ? "Null" : message.ToString(), "", LogType.Warning);
    public static void LogError(object message) => Emit(message == null ? "Null" : message.ToString(), "", LogType.Error);
    public static void LogException(Exception exception) => Emit(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
    /// <summary>
    /// This draws nothing, while Unity draws the ray as a line in the editor's Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
}

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);
    public static event LogCallback logMessageReceived;
    internal static void Raise(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
    public static void LoadLevel(int index) => Engine.RequestLoad(index);
    public static void LoadLevel(string name) => Engine.RequestLoad(name);
    /// <summary>
    /// This gives -1 until a scene is loaded through LoadLevel, while Unity gives the build index
    /// of the scene already running.
    /// </summary>
    public static int loadedLevel => Engine.activeIndex;
}
