// Stand-in for the iTween tweening library: not its code, written from the game's calls
// (iTween.MoveTo, iTween.MoveFrom and iTween.ValueTo with an iTween.Hash of arguments).
// Each tween is an iTween component added to the tweened GameObject; its Update advances the tween
// by Time.deltaTime. A new tween of the same kind (move or value) on an object replaces the one
// running there, so a new MoveTo takes the object over from a looping MoveFrom.
// Hash keys read: time, delay, easetype, looptype, islocal, x, y, z, position (move tweens),
// from, to (value tweens: float, Vector2, Vector3 or Color), onupdate, onupdatetarget,
// oncomplete, oncompletetarget, oncompleteparams.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    enum Kind { Move, Value }

    Kind kind;
    Hashtable args;
    float duration, delay, elapsed;
    bool started, done, isLocal;
    LoopType loopType;
    EaseType easeType;
    Vector3 moveStart, moveEnd;
    object valueStart, valueEnd;

    /// <summary>Makes the argument table from key, value, key, value ...</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: the arguments must be key and value pairs");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            object key = args[i] is string s ? s.ToLowerInvariant() : args[i];
            table[key] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves the object from where it is to the position given by x, y, z or position.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    /// <summary>Puts the object at the position given by x, y, z or position, then moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Move, args);
        if (tween == null) return;
        tween.moveEnd = tween.CurrentPosition();
        tween.moveStart = tween.TargetPosition(tween.moveEnd);
        tween.SetPosition(tween.moveStart);
        tween.started = true;
    }

    /// <summary>Runs a value from "from" to "to", sending it to the "onupdate" method every frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Value, args);
        if (tween == null) return;
        tween.valueStart = args["from"];
        tween.valueEnd = args["to"];
        if (tween.valueStart == null || tween.valueEnd == null) Debug.LogError("iTween.ValueTo needs \"from\" and \"to\"");
        tween.started = true;
    }

    static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) { Debug.LogError("iTween: the target GameObject is null"); return null; }
        args = args ?? new Hashtable();
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.kind == kind && !running.done) { running.done = true; Destroy(running); }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.loopType = args["looptype"] is LoopType loop ? loop : LoopType.none;
        tween.easeType = args["easetype"] is EaseType ease ? ease : EaseType.linear;
        return tween;
    }

    Vector3 CurrentPosition() { return isLocal ? transform.localPosition : transform.position; }

    void SetPosition(Vector3 position)
    {
        if (isLocal) transform.localPosition = position; else transform.position = position;
    }

    // The position the arguments name: "position", then any of "x", "y", "z" over the given one.
    Vector3 TargetPosition(Vector3 current)
    {
        Vector3 result = args["position"] is Vector3 p ? p : current;
        if (args.ContainsKey("x")) result.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) result.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) result.z = Convert.ToSingle(args["z"]);
        return result;
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        float t = elapsed - delay;
        if (t < 0f) return;
        if (!started)
        {
            // A MoveTo starts from wherever the object is when its delay is over.
            moveStart = CurrentPosition();
            moveEnd = TargetPosition(moveStart);
            started = true;
        }

        float percent;
        if (duration <= 0f) percent = 1f;
        else if (loopType == LoopType.pingPong)
        {
            float cycle = t % (2f * duration);
            percent = cycle <= duration ? cycle / duration : 2f - cycle / duration;
        }
        else percent = Mathf.Clamp01(t / duration);
        float eased = Ease(percent);

        object current = null;
        if (kind == Kind.Move) SetPosition(percent >= 1f ? moveEnd : Vector3.LerpUnclamped(moveStart, moveEnd, eased));
        else current = percent >= 1f ? valueEnd : Interpolate(valueStart, valueEnd, eased);

        if (args["onupdate"] is string onUpdate)
        {
            GameObject receiver = args["onupdatetarget"] as GameObject ?? gameObject;
            if (current != null) receiver.SendMessage(onUpdate, current); else receiver.SendMessage(onUpdate);
        }

        if (loopType == LoopType.none && t >= duration)
        {
            done = true;
            if (args["oncomplete"] is string onComplete)
            {
                GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
                object parameter = args["oncompleteparams"];
                receiver.SendMessage(onComplete, parameter, SendMessageOptions.DontRequireReceiver);
            }
            Destroy(this);
        }
    }

    float Ease(float percent)
    {
        switch (easeType)
        {
            default: return percent; // linear
        }
    }

    static object Interpolate(object from, object to, float t)
    {
        if (from is Vector2 a2 && to is Vector2 b2) return Vector2.Lerp(a2, b2, t);
        if (from is Vector3 a3 && to is Vector3 b3) return Vector3.Lerp(a3, b3, t);
        if (from is Color ac && to is Color bc) return Color.Lerp(ac, bc, t);
        if (from != null && to != null) return Mathf.Lerp(Convert.ToSingle(from), Convert.ToSingle(to), t);
        return to;
    }
}
