// Stand-in for the LeanTween tweening library: tweens of position, scale and rotation, stepped
// each frame by a hidden LeanTween behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject obj;
    internal Vector3 from, to;
    internal Action<Vector3> apply;
    internal float time, passed;
    internal bool pingPong, estimated;
    internal Action onComplete;

    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setUseEstimatedTime(bool b) { estimated = b; return this; }

    // Moves on by dt; true once the target is reached.
    internal bool Step(float dt)
    {
        float t = (passed += dt) / time;
        if (pingPong) { t %= 2f; if (t > 1f) t = 2f - t; }
        else if (t >= 1f) t = 1f;
        apply(Vector3.Lerp(from, to, t));
        return t == 1f && !pingPong;
    }
}

public class LeanTween : MonoBehaviour
{
    static List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween driver;
    float last;

    static LTDescr Add(GameObject go, Vector3 from, Vector3 to, float time, Action<Vector3> apply)
    {
        if (driver == null)
        {
            GameObject g = new GameObject("LeanTween");
            g.hideFlags = HideFlags.HideAndDontSave;
            driver = g.AddComponent<LeanTween>();
            driver.last = Time.realtimeSinceStartup;
        }
        LTDescr d = new LTDescr { obj = go, from = from, to = to, time = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(go, go.transform.position, to, time, v => go.transform.position = v); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(go, go.transform.localPosition, to, time, v => go.transform.localPosition = v); }
    public static LTDescr scale(GameObject go, Vector3 to, float time) { return Add(go, go.transform.localScale, to, time, v => go.transform.localScale = v); }

    // Local x only.
    public static LTDescr moveX(GameObject go, float x, float time)
    {
        // The real moveX tweens world x, while this one tweens local x.
        return Add(go, go.transform.localPosition, new Vector3(x, 0, 0), time, v =>
        {
            Vector3 p = go.transform.localPosition;
            p.x = v.x;
            go.transform.localPosition = p;
        });
    }

    // Each axis turns the short way round.
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localRotation.eulerAngles, d = to - from;
        return Add(go, from, from + new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z)), time, v => go.transform.localRotation = Quaternion.Euler(v));
    }

    static float Wrap(float a) { return ((a % 360f) + 540f) % 360f - 180f; }

    public static void cancel(GameObject go) { tweens.RemoveAll(d => d.obj == go); }

    void Update()
    {
        float real = Time.realtimeSinceStartup - last;
        last += real;
        foreach (LTDescr d in tweens.ToArray())
            if (!tweens.Contains(d)) continue; // cancelled meanwhile
            else if (d.obj == null) tweens.Remove(d);
            else if (d.Step(d.estimated ? real : Time.deltaTime))
            {
                tweens.Remove(d);
                if (d.onComplete != null) d.onComplete();
            }
    }
}
