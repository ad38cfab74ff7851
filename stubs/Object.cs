// Stand-in for Unity's Object: a destroyed object counts as null.
namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => !a && !b || ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object obj, float t = 0) => Engine.Later(t, () => Engine.Kill(obj));

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var from = (GameObject)original;
        var copy = new GameObject(from.name) { tag = from.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // No children are copied and components are cloned shallowly; Unity copies the whole
        // hierarchy.
        foreach (var c in from.components)
            if (c is not Transform)
                copy.Add((Component)c.MemberwiseClone());
        return copy;
    }
}
