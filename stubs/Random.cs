// Stand-in for Unity's Random.
namespace UnityEngine;

public static class Random
{
    static readonly System.Random source = new();

    /// <summary>
    /// Never returns max; Unity's float Range can.
    /// </summary>
    public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    public static int Range(int min, int max) => source.Next(min, max);
}
