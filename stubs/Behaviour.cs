// Stand-in for Unity's Behaviour.
using System.Reflection;

namespace UnityEngine;

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool awakeCalled, startCalled;

    internal void Call(string method, params object[] args)
    {
        if (this && gameObject.activeInHierarchy)
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}
