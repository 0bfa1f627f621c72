// Stand-in of the iTween tweening package: MoveTo, ScaleTo and RotateTo with the keys the game passes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutBounce,
        easeInBounce
    }

    enum Kind
    {
        Move,
        Scale,
        Rotate
    }

    Kind kind;
    Hashtable args;
    float time, delay, elapsed;
    bool local, running;
    EaseType ease;
    Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd trailing item is dropped here, while iTween's own Hash logs an error and returns
        // null.
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            h[pairs[i]] = pairs[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tween.time = Number(tween.args, "time", 1f);
        tween.delay = Number(tween.args, "delay", 0f);
        tween.local = tween.args.ContainsKey("islocal") && (bool)tween.args["islocal"];
        // With no easetype this eases linearly, whereas iTween defaults to easeOutExpo; only three
        // ease types exist here, and a string easetype, which iTween accepts, fails this cast.
        tween.ease = tween.args.ContainsKey("easetype") ? (EaseType)tween.args["easetype"] : EaseType.linear;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    Vector3 Current()
    {
        if (kind == Kind.Move)
            return local ? transform.localPosition : transform.position;
        if (kind == Kind.Scale)
            return transform.localScale;
        return local ? transform.localEulerAngles : transform.eulerAngles;
    }

    void Apply(Vector3 v)
    {
        if (kind == Kind.Move && local)
            transform.localPosition = v;
        else if (kind == Kind.Move)
            transform.position = v;
        else if (kind == Kind.Scale)
            transform.localScale = v;
        else if (local)
            transform.localEulerAngles = v;
        else
            transform.eulerAngles = v;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay)
                return;
            // The start value is taken when the delay ends, so a delayed tween follows the ones
            // before it.
            running = true;
            elapsed -= delay;
            from = Current();
            // Only x, y and z set the target, so iTween's position, speed and looptype keys are
            // ignored here.
            to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
            if (kind == Kind.Rotate)
            {
                to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
            }
        }
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(from + (to - from) * Ease(t));
        if (t >= 1f)
        {
            Destroy(this);
            Complete();
        }
    }

    static float Turn(float a, float b)
    {
        return ((b - a) % 360f + 540f) % 360f - 180f;
    }

    float Ease(float t)
    {
        if (ease == EaseType.easeOutBounce)
            return Bounce(t);
        if (ease == EaseType.easeInBounce)
            return 1f - Bounce(1f - t);
        return t;
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f)
            return 7.5625f * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    void Complete()
    {
        if (!args.ContainsKey("oncomplete"))
            return;
        GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        if (args.ContainsKey("oncompleteparams"))
            receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
        else
            receiver.SendMessage((string)args["oncomplete"]);
    }
}
