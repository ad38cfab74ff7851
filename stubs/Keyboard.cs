// Stand-in for the Input System's Keyboard.
namespace UnityEngine.InputSystem;

public class Keyboard
{
    public static Keyboard current = new();
    public KeyControl escapeKey = new(), anyKey = new();
}
