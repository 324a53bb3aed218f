// Stand-in for the iTween plug-in: only what the project's editor samples call. iTween.Hash builds the
// table of arguments; MoveBy and RotateBy put a tween on the object that moves it by "x", "y", "z" units,
// or turns it by that many whole turns, over "time" seconds (1 when not given), linearly, after "delay"
// seconds. "loopType" "loop" starts the tween again from where it began, "pingPong" takes it back and forth;
// without one the tween ends and leaves the object there. "easeType" is taken and not applied.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 amount;
    private bool turns;
    private float time;
    private float delay;
    private string loopType;
    private float elapsed;
    private float done;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    private static void Launch(GameObject target, Hashtable args, bool turns)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        tween.turns = turns;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.loopType = args.ContainsKey("loopType") ? args["loopType"].ToString() : "none";
    }

    private static float Number(Hashtable args, string name, float otherwise)
    {
        return args.ContainsKey(name) ? Convert.ToSingle(args[name]) : otherwise;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float cycles = Math.Max(0f, elapsed - delay) / time;
        float part;
        if (loopType == "pingPong")
        {
            float phase = cycles % 2f;
            part = phase <= 1f ? phase : 2f - phase;
        }
        else if (loopType == "loop")
        {
            part = cycles % 1f;
        }
        else
        {
            part = Math.Min(cycles, 1f);
        }
        Vector3 step = amount * (part - done);
        done = part;
        if (turns)
        {
            transform.Rotate(step * 360f);
        }
        else
        {
            transform.Translate(step);
        }
        if (loopType == "none" && cycles >= 1f)
        {
            Destroy(this);
        }
    }
}
