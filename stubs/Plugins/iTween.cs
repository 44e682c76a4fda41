// Stands in for iTween, the tweening plugin: the static MoveTo, MoveAdd, MoveUpdate, ScaleTo, ValueTo,
// ShakePosition, RotateAdd, Stop and Hash that src/ calls, with the ease and loop types it uses.
// A running tween is an iTween component on its object. It waits its delay, then runs over the frames
// (Update, Time.deltaTime), calls ValueTo's "onupdate" on its object with the current value, and at the
// end of each run "oncomplete" by name on "oncompletetarget" (else the tweened object), with
// "oncompleteparams" if given.
// Without a loop the component is then destroyed. Keys match case-insensitively; ints and doubles count
// as floats. Defaults: time 1, delay 0, easeOutExpo, no loop, world space.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        /// <summary>
        /// Only these thirteen ease types are defined. The iTween plugin has others as well, such
        /// as spring and punch.
        /// </summary>
        linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInQuart, easeOutQuart,
        easeInSine, easeOutExpo, easeOutCirc, easeInBack, easeOutBounce
    }

    public enum LoopType { none, loop, pingPong }

    static readonly System.Random shakeRandom = new System.Random();

    string type, method;            // "move"/"scale"/"rotate"/"value"/"shake" and "to"/"add"/"position"
    float time, delay, elapsed;
    EaseType ease;
    LoopType loop;
    bool isLocal, running, reverse, done;
    Vector3 given;                  // target (to), amount (add, shake) or from/to in x/y (value)
    bool[] axes = new bool[3];      // which of given's axes were set
    Vector3 from, applied;
    string onUpdate, onComplete;
    GameObject completeTarget;
    object completeParams;
    bool hasCompleteParams;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "move", "add"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }

    // Moves toward the target at once, a step of this frame's share of "time"; no component, no ease.
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        Vector3 current = local ? target.transform.localPosition : target.transform.position;
        Vector3 dest = current;
        bool[] set = new bool[3];
        ReadVector(args, "position", ref dest, set);
        float t = args.Contains("time") ? Float(args["time"]) : 1f;
        Vector3 next = Vector3.Lerp(current, dest, t > 0f ? Time.deltaTime / t : 1f);
        if (local) target.transform.localPosition = next; else target.transform.position = next;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.Kill();
    }

    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            if ((tween.type + tween.method).StartsWith(type, StringComparison.OrdinalIgnoreCase)) tween.Kill();
    }

    public static void Stop(GameObject target, bool includechildren)
    {
        iTween[] tweens = includechildren ? target.GetComponentsInChildren<iTween>() : target.GetComponents<iTween>();
        foreach (iTween tween in tweens) tween.Kill();
    }

    static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.method = method;
        // Only "time" sets the length here. The plugin's "speed" and "ignoretimescale" keys are
        // not read, so such a tween runs for 1 second of scaled time.
        tween.time = args.Contains("time") ? Float(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Float(args["delay"]) : 0f;
        // The plugin also accepts the ease or loop type as a name string. Here a string under
        // "easetype" or "looptype" fails the cast and throws.
        tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        tween.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.hasCompleteParams = args.Contains("oncompleteparams");
        tween.completeParams = args["oncompleteparams"];
        if (type == "value")
        {
            // Only numbers are tweened. The plugin's ValueTo also takes Vector2, Vector3, Color
            // and Rect values, which fail in Float here.
            tween.given = new Vector3(Float(args["from"]), Float(args["to"]), 0f);
        }
        else
        {
            string key = type == "scale" ? "scale" : method == "to" ? "position" : "amount";
            ReadVector(args, key, ref tween.given, tween.axes);
        }
    }

    // A Vector3 under key sets all axes; "x", "y", "z" set one each.
    static void ReadVector(Hashtable args, string key, ref Vector3 v, bool[] set)
    {
        if (args.Contains(key))
        {
            v = (Vector3)args[key];
            set[0] = set[1] = set[2] = true;
        }
        string[] names = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
        {
            if (!args.Contains(names[i])) continue;
            v[i] = Float(args[names[i]]);
            set[i] = true;
        }
    }

    static float Float(object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);

    void Kill()
    {
        done = true;
        enabled = false;
        Destroy(this);
    }

    void Update()
    {
        if (done) return;
        if (type == null) { Kill(); return; }   // a copy made by Instantiate: its tween is not copied
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            running = true;
            from = Read();
        }
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(reverse ? 1f - p : p);
        if (p < 1f) return;

        if (loop == LoopType.none) Kill();
        else if (loop == LoopType.pingPong) reverse = !reverse;
        elapsed = 0f;
        if (onComplete != null && completeTarget != null)
        {
            if (hasCompleteParams) completeTarget.SendMessage(onComplete, completeParams, SendMessageOptions.DontRequireReceiver);
            else completeTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
        }
    }

    Vector3 Read()
    {
        if (type == "scale") return transform.localScale;
        if (type == "move" || type == "shake") return isLocal ? transform.localPosition : transform.position;
        return Vector3.zero;
    }

    void Write(Vector3 v)
    {
        if (type == "scale") transform.localScale = v;
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;
    }

    // p is the share of the run done (0..1, backwards while ping-ponging).
    void Apply(float p)
    {
        float e = Ease(ease, p);
        if (type == "value")
        {
            float value = given.x + (given.y - given.x) * e;
            if (onUpdate != null) gameObject.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
            return;
        }

        if (type == "rotate")
        {
            Vector3 step = given * e - applied;
            applied = given * e;
            transform.Rotate(step.x, step.y, step.z);
            return;
        }
        Vector3 v = Read();
        for (int i = 0; i < 3; i++)
        {
            if (!axes[i]) continue;
            if (method == "to") v[i] = from[i] + (given[i] - from[i]) * e;
            else if (method == "add") { v[i] += given[i] * e - applied[i]; }
            else v[i] = from[i] + (p < 1f ? given[i] * (1f - p) * (float)(shakeRandom.NextDouble() * 2.0 - 1.0) : 0f);
        }
        if (method == "add") applied = given * e;
        Write(v);
    }

    static float Ease(EaseType ease, float p)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return p * p;
            case EaseType.easeOutQuad: return 1f - (1f - p) * (1f - p);
            case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
            case EaseType.easeInCubic: return p * p * p;
            case EaseType.easeOutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
            case EaseType.easeInQuart: return p * p * p * p;
            case EaseType.easeOutQuart: return 1f - (1f - p) * (1f - p) * (1f - p) * (1f - p);
            case EaseType.easeInSine: return 1f - Mathf.Cos(p * Mathf.PI / 2f);
            case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * p);
            case EaseType.easeOutCirc: return (float)Math.Sqrt(1.0 - (p - 1f) * (p - 1f));
            case EaseType.easeInBack: return p * p * (2.70158f * p - 1.70158f);
            case EaseType.easeOutBounce:
                if (p < 1f / 2.75f) return 7.5625f * p * p;
                if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            default: return p;
        }
    }
}
