// Stand-in for Unity's SceneManager: the host registers each scene's builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<int, Action> builders = new();
    internal static int? pending;

    public static void LoadScene(int index) => pending = index;
}
