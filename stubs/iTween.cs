// Stand-in for the iTween plug-in: MoveTo along y, on scaled or unscaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutBounce }

    float from, to, duration, elapsed;
    bool local, unscaled;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// This stub moves only y, always linearly, and ignores easetype; iTween's MoveTo also moves x
    /// and z and applies the ease type.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween old = target.GetComponent<iTween>();
        if (old != null) Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        tween.local = args["islocal"] is bool l && l;
        tween.unscaled = args["ignoretimescale"] is bool u && u;
        tween.duration = Convert.ToSingle(args["time"]);
        tween.to = Convert.ToSingle(args["y"]);
        tween.from = tween.Y;
        if (tween.duration <= 0) tween.Finish();
    }

    float Y
    {
        get { return local ? transform.localPosition.y : transform.position.y; }
        set
        {
            Vector3 p = local ? transform.localPosition : transform.position;
            p.y = value;
            if (local) transform.localPosition = p; else transform.position = p;
        }
    }

    void Update()
    {
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed >= duration) Finish(); else Y = Mathf.Lerp(from, to, elapsed / duration);
    }

    void Finish()
    {
        Y = to;
        Destroy(this);
    }
}
