// Stand-in of the Simple Waypoint System's mover: goes from waypoint to waypoint at its speed and loops.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public PathManager pathContainer;
    public float speed = 5f;
    public bool random_z2;
    public bool moving;
    public bool paused;
    int currentPoint;

    void Start()
    {
        // A random_z2 mover starts by itself after a short random delay.
        if (random_z2)
            Invoke("StartMove", Random.Range(0.5f, 2f));
    }

    public void SetPath(PathManager path)
    {
        pathContainer = path;
    }

    public void StartMove()
    {
        currentPoint = 0;
        transform.position = pathContainer.waypoints[0].position;
        moving = true;
        paused = false;
    }

    public void Stop()
    {
        moving = false;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    void Update()
    {
        if (!moving || paused)
            return;
        Vector3 point = pathContainer.waypoints[currentPoint].position;
        Vector3 way = point - transform.position;
        float step = speed * Time.deltaTime;
        if (way.magnitude <= step)
        {
            transform.position = point;
            currentPoint = (currentPoint + 1) % pathContainer.waypoints.Length;
            return;
        }
        transform.rotation = Quaternion.LookRotation(way);
        transform.position += way.normalized * step;
    }
}
