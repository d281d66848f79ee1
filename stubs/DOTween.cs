// A stand-in for DOTween: the members these scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum RotateMode { FastBeyond360 }

public static class DOTween
{
    private static readonly List<Func<float, bool>> tweens = new();

    /// <summary>
    /// Every registered tween runs here, whereas DOTween's ManualUpdate drives only tweens set to
    /// manual updates.
    /// </summary>
    public static void ManualUpdate(float deltaTime, float unscaledDeltaTime) => tweens.RemoveAll(tween => tween(deltaTime));

    internal static void To(Vector3 start, Vector3 endValue, float duration, Action<Vector3> setter)
    {
        float elapsed = 0;
        tweens.Add(deltaTime =>
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            float part = elapsed / duration;
            // Values move linearly here, while DOTween's default ease is OutQuad.
            setter(new Vector3(start.x + (endValue.x - start.x) * part, start.y + (endValue.y - start.y) * part, start.z + (endValue.z - start.z) * part));
            return elapsed == duration;
        });
    }
}

public static class ShortcutExtensions
{
    public static void DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
        DOTween.To(target.localEulerAngles, endValue, duration, value => target.localEulerAngles = value);

    public static void DOLocalMoveZ(this Transform target, float endValue, float duration)
    {
        Vector3 start = target.localPosition;
        DOTween.To(start, new Vector3(start.x, start.y, endValue), duration, value => target.localPosition = value);
    }
}
