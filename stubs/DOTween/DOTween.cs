// A small working replacement for DOTween (DG.Tweening): the tweens that the scripts start, run once a frame
// from a hidden object's Update, as DOTween keeps one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { OutQuad, Linear }
public enum PathType { Linear }
public enum PathMode { Full3D }

public class Tween
{
    private static readonly List<Tween> running = new List<Tween>();
    private static DOTweenComponent runner;
    internal Transform target;
    private readonly Action<float> apply;
    private readonly float duration;
    private float elapsed;
    private Ease ease = Ease.OutQuad;
    private Action onComplete;

    /// <summary>Starts a tween that hands apply the eased share of its duration, from 0 to 1.</summary>
    internal Tween(Transform target, float duration, Action<float> apply)
    {
        if (runner == null || !Engine.objects.Contains(runner.gameObject))
        {
            running.Clear();
            runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
        }
        this.target = target;
        this.duration = duration;
        this.apply = apply;
        running.Add(this);
    }

    public Tween SetEase(Ease ease) { this.ease = ease; return this; }
    public Tween OnComplete(Action action) { onComplete = action; return this; }

    internal static int Kill(Transform target) => running.RemoveAll(t => t.target == target);

    internal static void UpdateAll()
    {
        foreach (Tween t in running.ToArray())
        {
            if (!running.Contains(t)) continue;
            t.elapsed = Math.Min(t.elapsed + Time.deltaTime, t.duration);
            float share = t.elapsed / t.duration;
            t.apply(t.ease == Ease.Linear ? share : share * (2 - share));
            if (t.elapsed < t.duration) continue;
            running.Remove(t);
            t.onComplete?.Invoke();
        }
    }
}

internal class DOTweenComponent : MonoBehaviour
{
    void Update() => Tween.UpdateAll();
}

public static class ShortcutExtensions
{
    public static Tween DOMoveX(this Transform target, float endValue, float duration)
    {
        float from = target.position.x;
        return new Tween(target, duration, f => target.position = new Vector3(from + (endValue - from) * f, target.position.y, target.position.z));
    }

    public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
    {
        float from = target.localPosition.x;
        return new Tween(target, duration, f => target.localPosition = new Vector3(from + (endValue - from) * f, target.localPosition.y, target.localPosition.z));
    }

    public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
    {
        Vector3 from = target.localScale;
        return new Tween(target, duration, f => target.localScale = from + (endValue - from) * f);
    }

    /// <summary>Moves from the current position through the waypoints along straight segments, at one speed over the whole length.</summary>
    public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
    {
        var points = new List<Vector3> { target.position };
        points.AddRange(path);
        var segments = new float[points.Count];
        float length = 0;
        for (int i = 1; i < points.Count; i++) length += segments[i] = Vector3.Distance(points[i - 1], points[i]);
        return new Tween(target, duration, f =>
        {
            float left = f * length;
            int i = 1;
            while (i < points.Count - 1 && left > segments[i]) left -= segments[i++];
            target.position = segments[i] == 0 ? points[i] : points[i - 1] + (points[i] - points[i - 1]) * Math.Min(left / segments[i], 1);
        });
    }

    /// <summary>
    /// Kills the tweens of the component's transform, whatever component is passed; DOTween kills
    /// only tweens whose target is that component itself.
    /// </summary>
    public static int DOKill(this Component target) => Tween.Kill(target.transform);
}
