// Stand-in for the Input System's KeyControl.
namespace UnityEngine.InputSystem;

public class KeyControl
{
    public bool wasPressedThisFrame, wasReleasedThisFrame;
}
