// Stand-in for Unity's Collider, as a trigger sphere.
namespace UnityEngine;

public class Collider : Component
{
    public float radius = 0.5f;
}
