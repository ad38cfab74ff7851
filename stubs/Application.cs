// Stand-in for Unity's Application: Quit tells the host to stop.
namespace UnityEngine;

public static class Application
{
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}
