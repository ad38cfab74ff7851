// Stand-in for Unity's Component.
namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() => GetComponent<T>() ?? (transform.parent ? transform.parent.GetComponentInParent<T>() : default);
    /// <summary>
    /// An undefined tag just gives false here, where Unity reports an error.
    /// </summary>
    public bool CompareTag(string tag) => gameObject.tag == tag;
}
