// Stand-in of the Unity engine: camera, screen, audio, particles, rendering state, gizmos, prefs.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// These classes record calls instead of doing work: audio, animation and vibration only flip flags
/// or raise counters. Gizmos keeps the last ray and cube, mapped through its matrix. Animator steps
/// through the states added with AddState as Advance feeds it time, and moves to a state's next
/// state once normalizedTime reaches 1.
/// </summary>
public class Camera : Behaviour
{
    public float fieldOfView = 60f;
    public static Camera main
    {
        get
        {
            foreach (var go in Engine.SceneObjects(true))
                if (go.tag == "MainCamera") foreach (var c in go.components) if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
            return null;
        }
    }
    public Ray ScreenPointToRay(Vector3 pos)
    {
        float th = (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
        float x = (pos.x / Screen.width * 2f - 1f) * th * Screen.width / Screen.height, y = (pos.y / Screen.height * 2f - 1f) * th;
        // The ray starts at the camera position here, while in Unity it starts on the near clip
        // plane.
        return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
    }
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }
    public int oneShotCount;
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    public void PlayOneShot(AudioClip clip) { oneShotCount++; }
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; } = true;
    public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false; }
}

public static class Handheld
{
    public static int vibrateCount;
    public static void Vibrate() => vibrateCount++;
}

public static class RenderSettings
{
    public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
}

public static class Gizmos
{
    public static Color color = Color.white;
    public static Matrix4x4 matrix = Matrix4x4.identity;
    public static Vector3 lastRayFrom, lastRayDirection, lastCubeCenter, lastCubeSize;
    public static Color lastRayColor;
    internal static void Reset()
    {
        color = Color.white; matrix = Matrix4x4.identity;
        lastRayFrom = lastRayDirection = lastCubeCenter = lastCubeSize = Vector3.zero;
        lastRayColor = new Color();
    }
    public static void DrawRay(Vector3 from, Vector3 direction)
    {
        lastRayFrom = matrix.MultiplyPoint(from); lastRayDirection = matrix.MultiplyVector(direction); lastRayColor = color;
    }
    public static void DrawCube(Vector3 center, Vector3 size)
    {
        lastCubeCenter = matrix.MultiplyPoint(center);
        var s = matrix.MultiplyVector(size);
        lastCubeSize = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
    }
}

public static class PlayerPrefs
{
    static Dictionary<string, int> data = new Dictionary<string, int>();
    public static int GetInt(string key) => data.TryGetValue(key, out var v) ? v : 0;
    public static void SetInt(string key, int value) { data[key] = value; }
    public static bool HasKey(string key) => data.ContainsKey(key);
    public static void DeleteAll() => data.Clear();
    /// <summary>
    /// Values live only in memory and Save writes nothing, unlike Unity, which keeps them on disk.
    /// </summary>
    public static void Save() { }
}

public class Shader : Object
{
    /// <summary>
    /// Any name gives a new shader here, while Unity returns null when no shader has that name.
    /// </summary>
    public static Shader Find(string name) { return new Shader { name = name }; }
}

public class Material : Object
{
    public Color color = Color.white;
    public Material(Shader shader) { name = shader != null ? shader.name : ""; }
    public Material(Material source) { color = source.color; name = source.name; }
}

public class Renderer : Component
{
    Material[] shared = new Material[0], own;
    public Material[] sharedMaterials { get { return (Material[])(own ?? shared).Clone(); } set { shared = (Material[])(value ?? new Material[0]).Clone(); own = null; } }
    public Material sharedMaterial { get { var m = own ?? shared; return m.Length > 0 ? m[0] : null; } set { sharedMaterials = new[] { value }; } }
    public Material[] materials
    {
        get
        {
            if (own == null) own = Array.ConvertAll(shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
            return (Material[])own.Clone();
        }
        set { own = (Material[])(value ?? new Material[0]).Clone(); shared = own; }
    }
    public Material material
    {
        get { var m = materials; return m.Length > 0 ? m[0] : null; }
        set { var m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; materials = m; }
    }
    internal override void OnCloned(Component original) { var r = (Renderer)original; shared = (Material[])(r.own ?? r.shared).Clone(); own = null; }
}

public class MeshRenderer : Renderer { }

public class Animation : Behaviour
{
    public bool isPlaying { get; private set; }
    public bool Play() { isPlaying = true; return true; }
    public void Stop() { isPlaying = false; }
}

public struct AnimatorStateInfo
{
    internal string state;
    public float normalizedTime { get; internal set; }
    public bool IsName(string name) => state != null && (name == state || name == "Base Layer." + state);
}

public class Animator : Behaviour
{
    class State { public float length; public string next; }
    Dictionary<string, State> states = new Dictionary<string, State>();
    Dictionary<string, bool> parameters = new Dictionary<string, bool>();
    public string currentState;
    public float normalizedTime;
    public float lookAtWeight;
    public Vector3 lookAtPosition;

    public void AddState(string name, float length = 1f, string next = null)
    {
        states[name] = new State { length = length > 0 ? length : 1f, next = next };
        if (currentState == null) currentState = name;
    }
    public void Play(string stateName)
    {
        if (stateName == currentState) return;
        currentState = stateName;
        normalizedTime = 0f;
    }
    internal void Advance(float dt)
    {
        if (currentState == null) return;
        states.TryGetValue(currentState, out var s);
        normalizedTime += dt / (s != null ? s.length : 1f);
        if (s != null && s.next != null && normalizedTime >= 1f) { currentState = s.next; normalizedTime = 0f; }
    }
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        return new AnimatorStateInfo { state = currentState, normalizedTime = normalizedTime };
    }
    public void SetBool(string name, bool value) { parameters[name] = value; }
    public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
    public void SetLookAtPosition(Vector3 position) { lookAtPosition = position; }
    internal override void OnCloned(Component original)
    {
        var a = (Animator)original;
        states = new Dictionary<string, State>(a.states);
        parameters = new Dictionary<string, bool>(a.parameters);
    }
}
