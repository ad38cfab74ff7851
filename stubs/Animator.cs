// Stand-in for Unity's Animator: parameters are kept to be read back.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Component
{
    public Dictionary<string, int> values = new();

    public void SetInteger(string name, int value) => values[name] = value;
    public void SetTrigger(string name) => values[name] = values.GetValueOrDefault(name) + 1;
}
