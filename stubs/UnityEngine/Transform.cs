// Stand-in of the Unity engine: transforms.
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component
{
    internal Transform parentT;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    internal Transform() { }
    public Transform parent { get { return parentT; } set { SetParent(value, true); } }
    public int childCount => children.Count;
    public Transform GetChild(int index)
    {
        if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
        return children[index];
    }

    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
        {
            Transform hit = null;
            foreach (var c in t.children) if (c.go.name == part) { hit = c; break; }
            if (hit == null) return null;
            t = hit;
        }
        return t;
    }

    internal void DetachRaw() { if (parentT != null) parentT.children.Remove(this); parentT = null; }

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == parentT) return;
        for (var t = p; t != null; t = t.parentT) if (t == this) { Debug.LogError("Cannot parent a transform to its own child"); return; }
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        Engine.ChangeActivity(go, () =>
        {
            DetachRaw();
            parentT = p;
            if (p != null) p.children.Add(this);
        });
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            if (p != null)
            {
                var ps = p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
            }
            else localScale = scale;
        }
    }

    public Vector3 position
    {
        get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
        set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
    }
    public Quaternion rotation
    {
        get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
        set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }
    /// <summary>
    /// A plain product of local scales up the parent chain. Unity derives lossyScale from the world
    /// matrix, so the two can differ under a rotated parent with non-uniform scale.
    /// </summary>
    public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformPoint(Vector3 p)
    {
        var l = localRotation * Vector3.Scale(localScale, p) + localPosition;
        return parentT == null ? l : parentT.TransformPoint(l);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        var l = parentT == null ? p : parentT.InverseTransformPoint(p);
        l = Quaternion.Inverse(localRotation) * (l - localPosition);
        return new Vector3(localScale.x == 0 ? 0 : l.x / localScale.x, localScale.y == 0 ? 0 : l.y / localScale.y, localScale.z == 0 ? 0 : l.z / localScale.z);
    }
    public Vector3 TransformDirection(Vector3 d) => rotation * d;
    public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

    public void Translate(Vector3 t) => Translate(t, Space.Self);
    public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
    {
        var q = Quaternion.Euler(eulers);
        if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
    }
    public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
    public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
    {
        if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
    }
    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
    }
}
