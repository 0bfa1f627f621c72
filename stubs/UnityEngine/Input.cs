// Stand-in of the Unity engine: input, driven by the host.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Host-driven input: the Set methods record held state and flag a down or up edge only when the
/// state changes, and EndFrame clears those edges.
/// </summary>
public enum KeyCode
{
    None = 0, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftControl = 306
}

public static class Input
{
    class State { public bool held, down, up; }
    static Dictionary<string, float> axes = new Dictionary<string, float>();
    static Dictionary<object, State> states = new Dictionary<object, State>();
    public static Vector3 mousePosition { get; set; }

    static void Set(object key, bool down)
    {
        if (!states.TryGetValue(key, out var s)) states[key] = s = new State();
        if (down == s.held) return;
        s.held = down;
        if (down) s.down = true; else s.up = true;
    }
    static State Get(object key) => states.TryGetValue(key, out var s) ? s : null;
    internal static void EndFrame() { foreach (var s in states.Values) s.down = s.up = false; }
    internal static void Reset() { axes.Clear(); states.Clear(); mousePosition = Vector3.zero; }

    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    public static void SetButton(string buttonName, bool down) => Set("b:" + buttonName, down);
    public static void SetKey(KeyCode key, bool down) => Set(key, down);
    public static void SetMouseButton(int button, bool down) => Set(button, down);

    /// <summary>
    /// An axis that was never set gives 0 here, where Unity throws an ArgumentException.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    public static bool GetButton(string buttonName) => Get("b:" + buttonName)?.held ?? false;
    public static bool GetButtonDown(string buttonName) => Get("b:" + buttonName)?.down ?? false;
    public static bool GetButtonUp(string buttonName) => Get("b:" + buttonName)?.up ?? false;
    public static bool GetKey(KeyCode key) => Get(key)?.held ?? false;
    public static bool GetKeyDown(KeyCode key) => Get(key)?.down ?? false;
    public static bool GetMouseButtonDown(int button) => Get(button)?.down ?? false;
}
