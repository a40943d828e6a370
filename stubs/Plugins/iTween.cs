// Stand-in for the iTween plug-in: MoveTo / ScaleTo / ScaleFrom move the position or scale of the target
// over "time" seconds (after "delay", with the "easetype" curve, "islocal" for local position); shake, colour
// and fade calls only last their time. At the end "oncomplete" is sent to "oncompletetarget" (or the target)
// with "oncompleteparams".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInSine, easeOutSine, easeInOutSine, easeOutExpo, linear, easeOutBack }
    public enum LoopType { none }

    enum Kind { Move, Scale, Wait }

    Kind kind;
    Hashtable args;
    Vector3 from, to;
    bool local, stopped, started;
    float time, wait, elapsed;
    EaseType ease = EaseType.easeOutExpo;

    /// <summary>Argument table from name/value pairs; names are taken in lower case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

    /// <summary>Sets the scale to "scale" at once and tweens back to the current scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.localScale;
        target.transform.localScale = Vec(args["scale"], end);
        args["scale"] = end;
        Launch(target, args, Kind.Scale);
    }

    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Wait); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.Wait); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Wait); }
    public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Wait); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Wait); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Wait); }

    // A new move or scale replaces a running one of the same kind on the object.
    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (kind != Kind.Wait)
            foreach (iTween old in target.GetComponents<iTween>())
                if (old.kind == kind && !old.stopped) { old.stopped = true; Destroy(old); }
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        // The "speed" argument is never read, so the duration always comes from "time" or the
        // 1-second default. iTween can derive the duration from a speed.
        t.time = Num(args["time"], 1f);
        t.wait = Num(args["delay"], 0f);
        t.local = args["islocal"] is bool && (bool)args["islocal"];
        if (args["easetype"] is EaseType) t.ease = (EaseType)args["easetype"];
        else if (args["easetype"] is string) t.ease = (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
    }

    static float Num(object o, float def)
    {
        return o == null ? def : Convert.ToSingle(o);
    }

    static Vector3 Vec(object o, Vector3 def)
    {
        if (o is Vector3) return (Vector3)o;
        if (o is Transform) return ((Transform)o).position;
        return def;
    }

    Vector3 Current
    {
        get { return kind == Kind.Scale ? transform.localScale : local ? transform.localPosition : transform.position; }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    // Start values are taken when the delay is over; "x"/"y"/"z" override single axes of the end value.
    void Begin()
    {
        started = true;
        if (kind == Kind.Wait) return;
        from = Current;
        object end = args[kind == Kind.Scale ? "scale" : "position"];
        if (end is Transform && local) to = kind == Kind.Scale ? ((Transform)end).localScale : ((Transform)end).localPosition;
        else if (end is Transform && kind == Kind.Scale) to = ((Transform)end).localScale;
        else to = Vec(end, from);
        to.x = Num(args["x"], to.x);
        to.y = Num(args["y"], to.y);
        to.z = Num(args["z"], to.z);
    }

    void Update()
    {
        if (stopped) return;
        // The "ignoretimescale" argument is never read, so delay and progress always follow
        // Time.deltaTime and stop when timeScale is 0.
        if (wait > 0f) { wait -= Time.deltaTime; return; }
        if (!started) Begin();
        elapsed += Time.deltaTime;
        float p = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        if (kind != Kind.Wait) Current = from + (to - from) * Ease(p);
        if (p < 1f) return;
        stopped = true;
        // Only "oncomplete" is sent. The "onstart" and "onupdate" callbacks that iTween supports
        // are ignored in this stub.
        string method = args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(method))
        {
            GameObject receiver = args["oncompletetarget"] as GameObject;
            if (receiver == null) receiver = gameObject;
            receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
            case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            case EaseType.easeOutBack: { const float s = 1.70158f; t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; }
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
    }
}
