// Stand-in of the Unity engine: camera, screen, audio, particles, rendering state, gizmos, prefs.
using System;
using System.Collections.Generic;

namespace UnityEngine;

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
        return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
    }
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public class AudioClip : Object
{
    public AudioClip() { }
    public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1f;
    public bool isPlaying { get; private set; }
    public AudioClip lastOneShot;
    public int oneShotCount;
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    public void PlayOneShot(AudioClip clip) { lastOneShot = clip; oneShotCount++; }
    public void PlayOneShot(AudioClip clip, float volumeScale) => PlayOneShot(clip);
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; } = true;
    public void Play() => Play(true);
    public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = true; }
    public void Stop() => Stop(true);
    public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = false; }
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
    public static Color lastRayColor, lastCubeColor;
    public static int drawCount;
    internal static void Reset()
    {
        color = Color.white; matrix = Matrix4x4.identity;
        lastRayFrom = lastRayDirection = lastCubeCenter = lastCubeSize = Vector3.zero;
        lastRayColor = lastCubeColor = new Color(); drawCount = 0;
    }
    public static void DrawRay(Vector3 from, Vector3 direction)
    {
        lastRayFrom = matrix.MultiplyPoint(from); lastRayDirection = matrix.MultiplyVector(direction); lastRayColor = color; drawCount++;
    }
    public static void DrawCube(Vector3 center, Vector3 size)
    {
        lastCubeCenter = matrix.MultiplyPoint(center);
        var s = matrix.MultiplyVector(size);
        lastCubeSize = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        lastCubeColor = color; drawCount++;
    }
}

public static class PlayerPrefs
{
    static Dictionary<string, object> data = new Dictionary<string, object>();
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) { data[key] = value; }
    public static float GetFloat(string key, float defaultValue = 0f) => data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static void SetFloat(string key, float value) { data[key] = value; }
    public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetString(string key, string value) { data[key] = value; }
    public static bool HasKey(string key) => data.ContainsKey(key);
    public static void DeleteKey(string key) => data.Remove(key);
    public static void DeleteAll() => data.Clear();
    public static void Save() { }
}

public class Shader : Object
{
    public static Shader Find(string name) { return new Shader { name = name }; }
}

public class Material : Object
{
    public Shader shader;
    public Color color = Color.white;
    public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
    public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
}

public class Renderer : Component
{
    public bool enabled = true;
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
        set { materials = own != null && own.Length > 1 ? Replace0(own, value) : new[] { value }; }
    }
    static Material[] Replace0(Material[] a, Material v) { var c = (Material[])a.Clone(); c[0] = v; return c; }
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
    public float length { get; internal set; }
    public bool IsName(string name) => state != null && (name == state || name == "Base Layer." + state);
}

public class Animator : Behaviour
{
    class State { public float length; public string next; }
    Dictionary<string, State> states = new Dictionary<string, State>();
    Dictionary<string, object> parameters = new Dictionary<string, object>();
    public string currentState;
    public float normalizedTime;
    public float lookAtWeight;
    public Vector3 lookAtPosition;
    public HashSet<string> triggers = new HashSet<string>();

    public void AddState(string name, float length = 1f, string next = null)
    {
        states[name] = new State { length = length > 0 ? length : 1f, next = next };
        if (currentState == null) currentState = name;
    }
    public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
    public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
    public void Play(string stateName, int layer, float normalizedTime)
    {
        if (stateName == currentState && float.IsNegativeInfinity(normalizedTime)) return;
        currentState = stateName;
        this.normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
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
        states.TryGetValue(currentState ?? "", out var s);
        return new AnimatorStateInfo { state = currentState, normalizedTime = normalizedTime, length = s != null ? s.length : 1f };
    }
    public void SetBool(string name, bool value) { parameters[name] = value; }
    public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
    public void SetFloat(string name, float value) { parameters[name] = value; }
    public void SetTrigger(string name) => triggers.Add(name);
    public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
    public void SetLookAtPosition(Vector3 position) { lookAtPosition = position; }
    internal override void OnCloned(Component original)
    {
        var a = (Animator)original;
        states = new Dictionary<string, State>(a.states);
        parameters = new Dictionary<string, object>(a.parameters);
        triggers = new HashSet<string>(a.triggers);
    }
}
