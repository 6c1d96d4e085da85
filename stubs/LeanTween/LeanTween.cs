// Stand-in for LeanTween: a working replacement of the tweens the scripts call (scale, alpha, move,
// moveY, moveLocalX, rotateAround) with setEase, setFrom, setDelay, setIgnoreTimeScale and
// setOnComplete. Tweens advance on the host's frames, end on the exact target value, complete once
// and stop when their object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only four ease types exist here, while LeanTween itself offers many more, such as easeInQuad and
/// easeOutBounce.
/// </summary>
public enum LeanTweenType
{
    notUsed, linear, easeOutQuint, easeInOutBack
}

/// <summary>
/// Only six chained setters are offered, while LeanTween's LTDescr has many more, such as
/// setLoopPingPong and setOnUpdate.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> read;
    internal Action<Vector3> write;
    internal Vector3 from, to;
    internal bool hasFrom, ignoreTimeScale, begun;
    internal float time, delay, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal bool additiveRotation;
    internal float lastEased;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setFrom(float value) { from = new Vector3(value, value, value); hasFrom = true; return this; }
    public LTDescr setFrom(Vector3 value) { from = value; hasFrom = true; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setIgnoreTimeScale(bool ignore) { ignoreTimeScale = ignore; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    /// <summary>Advances by dt; true once finished.</summary>
    internal bool Advance(float dt)
    {
        if (target == null) return true;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return false;
            dt = -delay;
        }
        if (!begun)
        {
            begun = true;
            if (!additiveRotation)
            {
                if (hasFrom) write(from);
                else from = read();
            }
        }
        passed += dt;
        float t = time <= 0 ? 1 : Math.Min(1, passed / time);
        float e = t >= 1 ? 1 : Ease(ease, t);
        if (additiveRotation)
        {
            write(to * (e - lastEased));
            lastEased = e;
        }
        else
        {
            write(t >= 1 ? to : Vector3.LerpUnclamped(from, to, e));
        }
        if (t < 1) return false;
        onComplete?.Invoke();
        return true;
    }

    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuint:
                return 1 - (float)Math.Pow(1 - t, 5);
            case LeanTweenType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                t *= 2;
                if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                t -= 2;
                return 0.5f * (t * t * ((s + 1) * t + s) + 2);
            default:
                return t;
        }
    }
}

/// <summary>
/// Only these tween methods exist here, while LeanTween itself also has calls such as cancel,
/// rotate and value, which this stub lacks.
/// </summary>
public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    internal static void Reset() => tweens.Clear();

    /// <summary>Runs on every host frame, after Update.</summary>
    internal static void Step()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.Advance(d.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(d);
        }
    }

    static LTDescr Add(GameObject target, float time, Vector3 to, Func<Vector3> read, Action<Vector3> write)
    {
        LTDescr d = new LTDescr { target = target, time = time, to = to, read = read, write = write };
        tweens.Add(d);
        return d;
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, to, () => go.transform.localScale, v => go.transform.localScale = v);

    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(go, time, to, () => go.transform.position, v => go.transform.position = v);

    public static LTDescr moveY(GameObject go, float to, float time) =>
        Add(go, time, new Vector3(to, to, to), () => Same(go.transform.position.y), v =>
        {
            Vector3 p = go.transform.position;
            p.y = v.x;
            go.transform.position = p;
        });

    public static LTDescr moveY(RectTransform rect, float to, float time) =>
        Add(rect.gameObject, time, new Vector3(to, to, to), () => Same(rect.anchoredPosition.y), v =>
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, v.x);
        });

    public static LTDescr moveLocalX(GameObject go, float to, float time) =>
        Add(go, time, new Vector3(to, to, to), () => Same(go.transform.localPosition.x), v =>
        {
            Vector3 p = go.transform.localPosition;
            p.x = v.x;
            go.transform.localPosition = p;
        });

    /// <summary>Turns by the given degrees in all about the axis.</summary>
    public static LTDescr rotateAround(RectTransform rect, Vector3 axis, float add, float time)
    {
        LTDescr d = Add(rect.gameObject, time, new Vector3(add, add, add), null,
            v => rect.localRotation = rect.localRotation * Quaternion.AngleAxis(v.x, axis));
        d.additiveRotation = true;
        return d;
    }

    public static LTDescr alpha(GameObject go, float to, float time) =>
        Add(go, time, new Vector3(to, to, to), () => Same(ReadAlpha(go)), v => WriteAlpha(go, v.x));

    public static LTDescr alpha(RectTransform rect, float to, float time) => alpha(rect.gameObject, to, time);

    static Vector3 Same(float f) => new Vector3(f, f, f);

    static float ReadAlpha(GameObject go)
    {
        Graphic g = go.GetComponent<Graphic>();
        if (g != null) return g.color.a;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        return sr != null ? sr.color.a : 1f;
    }

    /// <summary>Sets the alpha of the object's and its children's Image, Text and SpriteRenderer.</summary>
    static void WriteAlpha(GameObject go, float a)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Graphic g) g.color = new Color(g.color.r, g.color.g, g.color.b, a);
            if (c is SpriteRenderer sr) sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, a);
        }
        foreach (Transform child in go.transform) WriteAlpha(child.gameObject, a);
    }
}
