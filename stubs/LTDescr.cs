// Part of the small working replacement for LeanTween.
using System;

public class LTDescr
{
    internal Action onStart, onComplete;

    public LTDescr setOnStart(Action action)
    {
        onStart = action;
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }
}
