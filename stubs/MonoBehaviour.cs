// Stand-in for Unity's MonoBehaviour.
using System.Collections;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Returns no Coroutine, unlike Unity.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine, this);
    public void Invoke(string method, float time) => Engine.Later(time, () => Call(method));
}
