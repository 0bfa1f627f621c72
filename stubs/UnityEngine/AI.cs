// Stand-in of the Unity engine: navigation agent moving straight toward its destination.
namespace UnityEngine.AI;

public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f, stoppingDistance;
    public bool isStopped;
    Vector3 dest;
    bool hasPath;
    /// <summary>
    /// This always returns true and moves in a straight line, while Unity's agent plans a path over
    /// a NavMesh.
    /// </summary>
    public bool SetDestination(Vector3 target) { dest = target; hasPath = true; return true; }
    public void Stop() { isStopped = true; }
    public void Resume() { isStopped = false; }
    internal void Tick(float dt)
    {
        if (!hasPath || isStopped) return;
        var p = transform.position;
        var d = dest - p;
        float dist = d.magnitude;
        if (dist <= stoppingDistance || dist < 1e-5f) return;
        float step = System.Math.Min(speed * dt, dist - stoppingDistance);
        var dir = d / dist;
        transform.position = p + dir * step;
        var flat = new Vector3(dir.x, 0, dir.z);
        if (flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
    }
}
