// Replacement for the iTween tweening library, written from this project's calls only: FadeTo (the
// colour alpha of SpriteRenderers), ScaleTo (localScale x), Pause, Resume, Stop and Hash. Each tween
// is an iTween component on its target, moved linearly over game time by Update.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    float from, to, time, elapsed;
    bool paused;
    Hashtable args;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// Fades the target and its active children, theirs too; only the target's own tween calls back.
    /// </summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        foreach (var child in target.transform.children.Where(c => c.gameObject.activeSelf).ToArray())
            FadeTo(child.gameObject, Hash("alpha", args["alpha"], "time", args["time"]));
        var r = target.GetComponent<SpriteRenderer>();
        Launch(target, "fade", r == null ? 1 : r.color.a, args["alpha"], args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", target.transform.localScale.x, args["x"], args);
    }

    /// <summary>A new tween replaces the one of the same kind already on the target.</summary>
    static void Launch(GameObject target, string kind, float from, object to, Hashtable args)
    {
        foreach (var old in Tweens(target).Where(t => t.kind == kind)) Destroy(old);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = from;
        tween.to = Convert.ToSingle(to);
        tween.time = Convert.ToSingle(args["time"]);
        tween.args = args;
    }

    static iTween[] Tweens(GameObject target)
    {
        return target.components.OfType<iTween>().Where(t => !Engine.destroyed.Contains(t)).ToArray();
    }

    public static void Pause(GameObject target)
    {
        foreach (var t in Tweens(target)) t.paused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (var t in Tweens(target)) t.paused = false;
    }

    /// <summary>Ends the target's tweens without their callbacks.</summary>
    public static void Stop(GameObject target)
    {
        foreach (var t in Tweens(target)) Destroy(t);
    }

    /// <summary>
    /// A time of 0 finishes on the first update; the callback is sent when the tween ends, and not
    /// once the component is destroyed.
    /// </summary>
    void Update()
    {
        if (paused || Engine.destroyed.Contains(this)) return;
        elapsed += Time.deltaTime;
        float t = time <= 0 || elapsed >= time - 1e-4f ? 1 : elapsed / time;
        float value = from + (to - from) * t;
        if (kind == "fade")
        {
            var r = GetComponent<SpriteRenderer>();
            if (r != null) r.color = new Color(r.color.r, r.color.g, r.color.b, value);
        }
        else
        {
            var s = transform.localScale;
            transform.localScale = new Vector3(value, s.y, s.z);
        }
        if (t < 1) return;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
            ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }
}
