// Stand-in for Unity's player loop, which the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static double time;
    public static List<GameObject> objects = new();
    public static List<string> log = new();
    public static Action<string> onReport;
    static int frame;
    static List<(double due, int frame, Action act)> timers = new();
    static HashSet<(Collider, Collider)> touching = new();

    public static void Step(float dt = 0.05f)
    {
        Time.deltaTime = dt;
        time += dt;
        frame++;
        // Awake and Start come at the next Step, not inside AddComponent as in Unity, so fields
        // set after AddComponent are ready for them.
        foreach (var b in Live<Behaviour>().Where(b => !b.awakeCalled))
        {
            b.awakeCalled = true;
            b.Call("Awake");
        }
        foreach (var b in Live<Behaviour>().Where(b => b.enabled && !b.startCalled))
        {
            b.startCalled = true;
            b.Call("Start");
        }
        Triggers();
        foreach (var b in Live<Behaviour>().Where(b => b.enabled))
            b.Call("Update");
        var due = timers.Where(t => t.due <= time && t.frame < frame).ToList();
        timers.RemoveAll(due.Contains);
        due.ForEach(t => t.act());
        Keyboard.current = new Keyboard();
        if (SceneManager.pending is int scene)
        {
            SceneManager.pending = null;
            Clear();
            SceneManager.builders[scene]();
        }
    }

    public static void Wait(float seconds)
    {
        for (var n = Math.Round(seconds / 0.05); n > 0; n--)
            Step();
    }

    public static void Press(bool esc)
    {
        Keyboard.current.anyKey.wasPressedThisFrame = true;
        Keyboard.current.escapeKey.wasPressedThisFrame = esc;
        Step();
        Keyboard.current.anyKey.wasReleasedThisFrame = true;
        Keyboard.current.escapeKey.wasReleasedThisFrame = esc;
        Step();
    }

    public static void Clear()
    {
        objects.ToList().ForEach(Kill);
        timers.Clear();
        touching.Clear();
        log.Clear();
    }

    internal static void Later(float seconds, Action act) => timers.Add((time + seconds, frame, act));

    internal static void Run(IEnumerator routine, Behaviour owner)
    {
        if ((owner is null || owner && owner.gameObject.activeInHierarchy) && routine.MoveNext())
            Later(routine.Current is WaitForSeconds w ? w.seconds : 0, () => Run(routine, owner));
    }

    internal static void Kill(Object o)
    {
        if (!o)
            return;
        o.destroyed = true;
        if (o is Component c)
            c.gameObject.components.Remove(c);
        if (o is not GameObject g)
            return;
        objects.Remove(g);
        g.components.ForEach(k => k.destroyed = true);
        g.transform.children.ToList().ForEach(t => Kill(t.gameObject));
        g.transform.parent = null;
    }

    internal static void Report(string line)
    {
        log.Add(line);
        onReport?.Invoke(line);
    }

    static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

    static void Triggers()
    {
        var colliders = Live<Collider>();
        var now = new HashSet<(Collider, Collider)>();
        // Active colliders meet as spheres, with no Rigidbody needed as Unity's trigger messages
        // require.
        for (var i = 0; i < colliders.Count; i++)
            for (var j = i + 1; j < colliders.Count; j++)
                if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                    now.Add((colliders[i], colliders[j]));
        foreach (var pair in now)
            Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
        foreach (var pair in touching.Except(now))
            Send(pair, "OnTriggerExit");
        touching = now;
    }

    static void Send((Collider a, Collider b) pair, string message)
    {
        foreach (var (to, other) in new[] { pair, (pair.b, pair.a) })
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                script.Call(message, other);
    }
}
