// Stand-in for TextMesh Pro's TextMeshProUGUI.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Component
{
    public string text;
    public Color color = new Color(1, 1, 1, 1);
}
