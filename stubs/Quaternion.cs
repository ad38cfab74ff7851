// Stand-in for Unity's Quaternion: a rotation is only kept.
namespace UnityEngine;

public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
}
