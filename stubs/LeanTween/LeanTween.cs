// Stand-in for the LeanTween tweening library: a small working tween engine for the calls the game
// makes, driven by the engine loop's scaled time (EngineHost.Loop calls Advance each frame).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only ten of LeanTween's easing types are defined here; the library has many more, such as
/// easeInSine, punch and spring.
/// </summary>
public enum LeanTweenType
{
    linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic,
    easeOutBounce, easeInElastic, easeOutElastic, easeShake
}

/// <summary>
/// Only four of the real descriptor's setters exist here; its delay, speed, id and other options
/// are absent.
/// </summary>
public class LTDescr
{
    internal enum Kind { Alpha, Scale, RotateZ, MoveLocal, MoveLocalX, Delay }

    internal GameObject target;
    internal Kind kind;
    internal Vector3 from, to;
    internal bool started;
    internal float duration, elapsed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal bool pingPong;
    internal int legs = 1;
    internal bool backwards;
    internal bool finished;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    // Ping-pong runs forever unless a loop count is set; a count is the number of legs played.
    public LTDescr setLoopPingPong() { pingPong = true; if (legs == 1) legs = -1; return this; }
    public LTDescr setLoopCount(int count) { legs = count; return this; }
}

/// <summary>
/// Only these tween calls exist, and there is no LeanTween.init. Nothing moves until the host calls
/// Advance, whereas the library updates itself each frame from its own component.
/// </summary>
public static class LeanTween
{
    static readonly List<LTDescr> s_tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, LTDescr.Kind kind, Vector3 to, float time)
    {
        LTDescr d = new LTDescr { target = target, kind = kind, to = to, duration = time };
        s_tweens.Add(d);
        return d;
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.Alpha, new Vector3(to, 0, 0), time); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Scale, to, time); }
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.RotateZ, new Vector3(0, 0, to), time); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.MoveLocal, to, time); }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.MoveLocalX, new Vector3(to, 0, 0), time); }
    public static LTDescr delayedCall(float delayTime, Action callback) { return Add(null, LTDescr.Kind.Delay, Vector3.zero, delayTime).setOnComplete(callback); }
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback) { return Add(gameObject, LTDescr.Kind.Delay, Vector3.zero, delayTime).setOnComplete(callback); }

    // Stops every tween on this object at once, without its completion.
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in s_tweens)
            if (!ReferenceEquals(d.target, null) && ReferenceEquals(d.target, gameObject)) d.finished = true;
        s_tweens.RemoveAll(d => d.finished);
    }

    internal static void Reset() { s_tweens.Clear(); }

    internal static void Advance(float deltaTime)
    {
        foreach (LTDescr d in s_tweens.ToArray())
        {
            if (d.finished) continue;
            if (d.kind != LTDescr.Kind.Delay && d.target == null) { d.finished = true; continue; }
            if (!d.started) { d.from = Read(d); d.started = true; }
            d.elapsed += deltaTime;
            float t = d.duration <= 0f ? 1f : Mathf.Clamp01(d.elapsed / d.duration);
            if (d.kind != LTDescr.Kind.Delay) Write(d, Ease(d.ease, d.backwards ? 1f - t : t));
            if (t < 1f) continue;
            if (d.legs < 0 || --d.legs > 0)
            {
                d.elapsed = 0f;
                if (d.pingPong) d.backwards = !d.backwards;
                continue;
            }
            d.finished = true;
            if (d.onComplete != null) d.onComplete();
        }
        s_tweens.RemoveAll(d => d.finished);
    }

    static Vector3 Read(LTDescr d)
    {
        Transform tr = d.kind == LTDescr.Kind.Delay ? null : d.target.transform;
        switch (d.kind)
        {
            case LTDescr.Kind.Alpha:
                SpriteRenderer sprite = d.target.GetComponent<SpriteRenderer>();
                if (sprite != null) return new Vector3(sprite.color.a, 0, 0);
                Renderer renderer = d.target.GetComponent<Renderer>();
                return new Vector3(renderer != null ? renderer.material.color.a : 1f, 0, 0);
            case LTDescr.Kind.Scale: return tr.localScale;
            case LTDescr.Kind.RotateZ: return tr.localEulerAngles;
            case LTDescr.Kind.MoveLocal:
            case LTDescr.Kind.MoveLocalX: return tr.localPosition;
        }
        return Vector3.zero;
    }

    static void Write(LTDescr d, float k)
    {
        Transform tr = d.target.transform;
        Vector3 v = d.from + (d.to - d.from) * k;
        switch (d.kind)
        {
            case LTDescr.Kind.Alpha:
                SpriteRenderer sprite = d.target.GetComponent<SpriteRenderer>();
                if (sprite != null) { Color c = sprite.color; c.a = v.x; sprite.color = c; break; }
                Renderer renderer = d.target.GetComponent<Renderer>();
                if (renderer != null) { Color c = renderer.material.color; c.a = v.x; renderer.material.color = c; }
                break;
            case LTDescr.Kind.Scale: tr.localScale = v; break;
            case LTDescr.Kind.RotateZ:
                // The turn goes the short way round, as a rotation does.
                float delta = ((d.to.z - d.from.z) % 360f + 540f) % 360f - 180f;
                tr.localEulerAngles = new Vector3(d.from.x, d.from.y, d.from.z + delta * k);
                break;
            case LTDescr.Kind.MoveLocal: tr.localPosition = v; break;
            case LTDescr.Kind.MoveLocalX: tr.localPosition = new Vector3(v.x, tr.localPosition.y, tr.localPosition.z); break;
        }
    }

    // The easing curves: progress t in 0..1 to the share of the change applied.
    static float Ease(LeanTweenType type, float t)
    {
        const float Tau = (float)(2 * Math.PI);
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeInElastic:
                return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * Tau / 3));
            case LeanTweenType.easeOutElastic:
                return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * Tau / 3) + 1);
            case LeanTweenType.easeShake:
                // Out and back once, ending where it began.
                return (float)Math.Sin(t * Math.PI);
        }
        return t;
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
