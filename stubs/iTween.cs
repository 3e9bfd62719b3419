// Stand-in for the iTween plug-in: MoveTo and ScaleTo as plain linear tweens of the local position
// ("x", "y") or the local scale ("scale", or "x"/"y") over "time", that then send "oncomplete" to
// "oncompletetarget" (the tweened object by default). Easing is not modelled.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable _args;
    bool _scale;
    Vector3 _from, _to;
    float _start, _time;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._args = args;
        tween._scale = scale;
        tween._from = scale ? target.transform.localScale : target.transform.localPosition;
        tween._to = tween._from;
        if (args.ContainsKey("scale")) tween._to = (Vector3)args["scale"];
        if (args.ContainsKey("x")) tween._to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween._to.y = Convert.ToSingle(args["y"]);
        tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween._start = Time.time;
    }

    void Update()
    {
        float t = Math.Min(1f, (Time.time - _start) / _time);
        Vector3 value = _from + (_to - _from) * t;
        if (_scale) transform.localScale = value;
        else transform.localPosition = value;
        if (t < 1f) return;
        Destroy(this);
        if (_args.ContainsKey("oncomplete"))
        {
            GameObject target = _args.ContainsKey("oncompletetarget") ? (GameObject)_args["oncompletetarget"] : gameObject;
            target.SendMessage((string)_args["oncomplete"]);
        }
    }
}
