// Stand-in of the Unity engine: colliders as world axis-aligned boxes, rigidbodies, raycasts and contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum RigidbodyConstraints { None = 0 }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    public float mass = 1f;
    public RigidbodyConstraints constraints;
}

public abstract class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;
    public Rigidbody attachedRigidbody
    {
        get { for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
    }
    internal abstract Vector3 LocalSize { get; }
    internal abstract Vector3 LocalCenter { get; }
    /// <summary>
    /// Builds a world axis-aligned box from the scaled size and centre, ignoring rotation. A
    /// rotated BoxCollider therefore covers another region than in Unity, where the box turns with
    /// the transform. A CharacterController is a box here too, not Unity's capsule.
    /// </summary>
    internal void Box(float grow, out Vector3 min, out Vector3 max)
    {
        var s = transform.lossyScale;
        var h = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) * 0.5f + Vector3.one * grow;
        var c = transform.TransformPoint(LocalCenter);
        min = c - h; max = c + h;
    }
}

public class BoxCollider : Collider
{
    public Vector3 size = Vector3.one;
    internal override Vector3 LocalSize => size;
    internal override Vector3 LocalCenter => Vector3.zero;
}

public class CharacterController : Collider
{
    public Vector3 center;
    public float radius = 0.5f, height = 2f;
    internal override Vector3 LocalSize => new Vector3(2 * radius, height, 2 * radius);
    internal override Vector3 LocalCenter => center;
    /// <summary>
    /// Unlike Unity's SimpleMove, no gravity and no collisions apply: the transform just moves by
    /// horizontal speed times deltaTime. It always returns true rather than whether the controller
    /// is grounded.
    /// </summary>
    public bool SimpleMove(Vector3 speed)
    {
        var d = new Vector3(speed.x, 0, speed.z);
        transform.position += d * Time.deltaTime;
        return true;
    }
}

public struct RaycastHit
{
    internal Collider col;
    public Vector3 point { get; set; }
    public Collider collider => col;
    public Transform transform { get { if (col == null) return null; var r = col.attachedRigidbody; return r != null ? r.transform : col.transform; } }
}

public struct ContactPoint
{
    public Vector3 point { get; internal set; }
}

public class Collision
{
    public Collider collider { get; internal set; }
    public Rigidbody rigidbody => collider.attachedRigidbody;
    public GameObject gameObject { get { var r = rigidbody; return r != null ? r.gameObject : collider.gameObject; } }
    public Transform transform => gameObject.transform;
    public ContactPoint[] contacts { get; internal set; }
}

public static class Physics
{
    public const int DefaultRaycastLayers = ~4;
    internal static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

    static List<Collider> Colliders()
    {
        var l = new List<Collider>();
        foreach (var go in Engine.SceneObjects(true)) foreach (var c in go.components) if (c is Collider col && col.enabled && !col.destroyed) l.Add(col);
        return l;
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(ray.origin, 0, ray.direction, out hitInfo, maxDistance, layerMask);
    public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    { return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask); }

    static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int mask)
    {
        hit = new RaycastHit();
        var d = direction.normalized;
        if (d.sqrMagnitude == 0f) return false;
        float best = float.PositiveInfinity;
        foreach (var c in Colliders())
        {
            if ((mask & (1 << c.gameObject.layer)) == 0) continue;
            c.Box(radius, out var mn, out var mx);
            if (origin.x > mn.x && origin.x < mx.x && origin.y > mn.y && origin.y < mx.y && origin.z > mn.z && origin.z < mx.z) continue;
            float tmin = 0f, tmax = float.PositiveInfinity;
            int axis = -1;
            bool miss = false;
            for (int i = 0; i < 3 && !miss; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f) { if (origin[i] < mn[i] || origin[i] > mx[i]) miss = true; continue; }
                float t1 = (mn[i] - origin[i]) / d[i], t2 = (mx[i] - origin[i]) / d[i];
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin || axis < 0 && t1 >= tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) miss = true;
            }
            if (miss || tmin > maxDistance || tmin >= best) continue;
            best = tmin;
            var n = Vector3.zero;
            if (axis >= 0) n[axis] = d[axis] > 0 ? -1f : 1f;
            hit = new RaycastHit { col = c, point = origin + d * tmin - n * radius };
        }
        return hit.col != null;
    }

    static Component Body(Collider c)
    {
        for (var t = c.transform; t != null; t = t.parent)
        {
            var r = t.gameObject.GetComponent<Rigidbody>();
            if (r != null) return r;
            var cc = t.gameObject.GetComponent<CharacterController>();
            if (cc != null) return cc;
        }
        return null;
    }

    /// <summary>
    /// Non-kinematic rigidbodies only move by velocity times 0.02. Unity would also apply gravity
    /// by default and push overlapping colliders apart, which this stub never does.
    /// </summary>
    internal static void Simulate()
    {
        foreach (var go in new List<GameObject>(Engine.SceneObjects(true)))
        {
            var rb = go.GetComponent<Rigidbody>();
            if (rb == null || rb.isKinematic) continue;
            go.transform.position += rb.velocity * 0.02f;
        }
        var cols = Colliders();
        var bodies = cols.ConvertAll(Body);
        var mins = new Vector3[cols.Count];
        var maxs = new Vector3[cols.Count];
        for (int i = 0; i < cols.Count; i++) cols[i].Box(0, out mins[i], out maxs[i]);
        var now = new Dictionary<(Collider, Collider), bool>();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                if (bodies[i] == null && bodies[j] == null) continue;
                if (cols[i].gameObject == cols[j].gameObject || bodies[i] != null && bodies[i] == bodies[j]) continue;
                Vector3 a = mins[i], b = maxs[i], c = mins[j], d = maxs[j];
                if (a.x > d.x || c.x > b.x || a.y > d.y || c.y > b.y || a.z > d.z || c.z > b.z) continue;
                var key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
                now[key] = cols[i].isTrigger || cols[j].isTrigger;
            }
        var old = contacts;
        contacts = now;
        foreach (var kv in now)
        {
            bool was = old.ContainsKey(kv.Key);
            Send(kv.Key.Item1, kv.Key.Item2, kv.Value, was ? "Stay" : "Enter");
        }
        foreach (var kv in old)
            if (!now.ContainsKey(kv.Key)) Send(kv.Key.Item1, kv.Key.Item2, kv.Value, "Exit");
    }

    static void Send(Collider a, Collider b, bool trigger, string phase)
    {
        Vector3 p = Vector3.zero;
        if (a && b)
        {
            a.Box(0, out var amin, out var amax);
            b.Box(0, out var bmin, out var bmax);
            p = (Vector3.Max(amin, bmin) + Vector3.Min(amax, bmax)) * 0.5f;
        }
        Deliver(a, b, trigger, phase, p);
        Deliver(b, a, trigger, phase, p);
    }

    static void Deliver(Collider self, Collider other, bool trigger, string phase, Vector3 point)
    {
        if (!self || self.go.isPrefab || !self.gameObject.activeInHierarchy) return;
        object arg = other;
        if (!trigger)
        {
            arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
        }
        string msg = (trigger ? "OnTrigger" : "OnCollision") + phase;
        Engine.Broadcast(self.gameObject, msg, arg);
        var body = self.attachedRigidbody;
        if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy) Engine.Broadcast(body.gameObject, msg, arg);
    }
}
