// Stand-in for the LeanTween tweening library: tweens of an LTRect's alpha, position and size on game time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each tween call queues an LTDescr on one hidden runner object, which survives scene loads. The
/// runner's Update advances every queued tween by the frame's deltaTime, reads the start value once
/// the delay ends, eases toward the target, and removes the tween once it has finished and run its
/// completion callback. Only the six curves in this enum are eased here, while LeanTween offers
/// many more.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInOutQuad, easeOutQuint, easeInBack, easeOutElastic }

/// <summary>A GUI rect whose alpha becomes the GUI colour's alpha when it is drawn through rect.</summary>
public class LTRect
{
    public float x, y, width, height, alpha = 1f;

    public LTRect(float x, float y, float width, float height)
    {
        this.x = x; this.y = y; this.width = width; this.height = height;
    }

    public Rect rect
    {
        get
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            return new Rect(x, y, width, height);
        }
    }
}

public class LTDescr
{
    internal Func<Vector2> get;
    internal Action<Vector2> set;
    internal Vector2 from, to;
    internal float time, delay, elapsed;
    internal bool started, paused, pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    Action onComplete;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnComplete(Action<object> action, object param) { onComplete = () => action(param); return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr pause() { paused = true; return this; }
    public LTDescr resume() { paused = false; return this; }

    /// <summary>Advances by dt; returns false once finished.</summary>
    internal bool Advance(float dt)
    {
        if (paused) return true;
        elapsed += dt;
        if (elapsed < delay) return true;
        if (!started) { started = true; from = get(); }
        float t = time <= 0 ? 1 : (elapsed - delay) / time;
        if (pingPong)
        {
            float phase = t % 2;
            set(Lerp(Ease(phase <= 1 ? phase : 2 - phase)));
            return true;
        }
        set(Lerp(Ease(Math.Min(t, 1))));
        if (t < 1) return true;
        onComplete?.Invoke();
        return false;
    }

    Vector2 Lerp(float e) => from + (to - from) * e;

    float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case LeanTweenType.easeOutQuint: return 1 - (float)Math.Pow(1 - t, 5);
            case LeanTweenType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            case LeanTweenType.easeOutElastic:
                return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            default: return t;
        }
    }
}

public static class LeanTween
{
    /// <summary>The hidden object that survives scene loads and advances the tweens each frame.</summary>
    class Runner : MonoBehaviour
    {
        internal readonly List<LTDescr> tweens = new List<LTDescr>();

        void Update()
        {
            foreach (LTDescr d in tweens.ToArray())
                if (!d.Advance(Time.deltaTime)) tweens.Remove(d);
        }
    }

    static Runner runner;

    static LTDescr Add(Func<Vector2> get, Action<Vector2> set, Vector2 to, float time)
    {
        if (runner == null)
        {
            var go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<Runner>();
        }
        var d = new LTDescr { get = get, set = set, to = to, time = time };
        runner.tweens.Add(d);
        return d;
    }

    public static LTDescr alpha(LTRect r, float to, float time) =>
        Add(() => new Vector2(r.alpha, 0), v => r.alpha = v.x, new Vector2(to, 0), time);

    public static LTDescr move(LTRect r, Vector2 to, float time) =>
        Add(() => new Vector2(r.x, r.y), v => { r.x = v.x; r.y = v.y; }, to, time);

    public static LTDescr scale(LTRect r, Vector2 to, float time) =>
        Add(() => new Vector2(r.width, r.height), v => { r.width = v.x; r.height = v.y; }, to, time);
}
