// Stand-in for Unity's AudioClip.
namespace UnityEngine;

public class AudioClip : Object
{
    public float length;
}
