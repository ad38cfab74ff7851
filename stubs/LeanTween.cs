// Small working replacement for LeanTween: colour tweens on the frame clock.
using System;
using System.Collections;
using UnityEngine;

public static class LeanTween
{
    public static LTDescr value(GameObject gameObject, Action<Color> callback, Color from, Color to, float time)
    {
        var tween = new LTDescr();
        // The gameObject argument is ignored, so the tween is tied to no object.
        Engine.Run(Play(tween, callback, from, to, time), null);
        return tween;
    }

    static IEnumerator Play(LTDescr tween, Action<Color> callback, Color from, Color to, float time)
    {
        yield return null;
        tween.onStart?.Invoke();
        for (var t = Time.deltaTime; t < time; t += Time.deltaTime)
        {
            var k = t / time;
            callback(new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k));
            yield return null;
        }
        callback(to);
        tween.onComplete?.Invoke();
    }
}
