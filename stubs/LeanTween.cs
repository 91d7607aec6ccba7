// Replacement for the LeanTween tweening library (outside code that no registry serves): value
// tweens on a GameObject with an ease and a completion callback, advanced once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType
{
    notUsed, linear,
    /// <summary>Number 4, as the scripts' animeType fields hold it.</summary>
    easeInOutQuad = 4
}

public class LTDescr
{
    internal GameObject target;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal float from, to, time, passed;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    internal float Eased(float t) =>
        ease == LeanTweenType.easeInOutQuad ? (t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t)) : t;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static bool hooked;

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        if (!hooked) { hooked = true; Engine.LateTick += Update; }
        var tween = new LTDescr { target = gameObject, onUpdate = callOnUpdate, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => ReferenceEquals(t.target, gameObject));

    /// <summary>Drops every tween, for a fresh start.</summary>
    public static void reset() { tweens.Clear(); hooked = false; }

    static void Update()
    {
        foreach (LTDescr t in tweens.ToList())
        {
            if (!tweens.Contains(t)) continue;
            if (!t.target) { tweens.Remove(t); continue; }
            t.passed += Time.deltaTime;
            float ratio = t.time <= 0 ? 1 : Math.Min(t.passed / t.time, 1);
            t.onUpdate(t.from + (t.to - t.from) * t.Eased(ratio));
            if (ratio >= 1 && tweens.Remove(t)) t.onComplete?.Invoke();
        }
    }
}
